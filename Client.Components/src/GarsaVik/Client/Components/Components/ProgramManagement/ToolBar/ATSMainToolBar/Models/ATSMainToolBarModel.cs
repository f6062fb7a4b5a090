/*
 * Saved view state for the ATS toolbar. On the first read of Control it resolves an
 * ATSMainToolBarViewModel through the MEF host and wraps it in an ATSMainToolBarView, then returns
 * that same control on every later read.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSMainToolBar.Views;

namespace GarsaVik.Client.Components.Components.ProgramManagement.ToolBar.ATSMainToolBar.Models
{
    /// <summary>
    /// Модель представления тулбара АТС.
    /// </summary>
    [DataContract]
    public class ATSMainToolBarModel : ViewStateBase<global::Client.Components.ATSMainToolBarViewModel>
    {
        /// <summary>
        /// Представление.
        /// </summary>
        private FrameworkElement _control;
        
        /// <summary>
        /// Создает новый экземпляр класса <see cref="ATSMainToolBarModel"/>.
        /// </summary>
        public ATSMainToolBarModel()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        /// <summary>
        /// Контейнер MEF.
        /// </summary>
        [Import]
        private global::Client.Contracts.IMefHost MefHost { get; set; }

        /// <summary>
        /// Возвращает представление.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                // The view model and view are built only once and cached in _control, so later
                // reads return the same element bound to the same view model.
                if (_control == null)
                {
                    // MefHost must already be set by the import before the first read of Control.
                    ViewModel = global::Client.Contracts.MefHostExtensions.FreeComponent<global::Client.Components.ATSMainToolBarViewModel>(MefHost);
                    _control = new ATSMainToolBarView(ViewModel);
                }

                return _control;
            }
        }
    }
}
