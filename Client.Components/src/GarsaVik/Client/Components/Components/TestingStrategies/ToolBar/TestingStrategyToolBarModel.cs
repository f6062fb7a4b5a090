using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.Components;
using GarsaVik.Client.Components;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.Testing.ToolBar;
using GarsaVik.Client.ViewModel.Testing.ToolBar;
using Model;

namespace GarsaVik.Client.Components.Components.TestingStrategies.ToolBar
{
    /// <summary>
    /// Модель панели ToolBar для панели Testing.
    /// </summary>
    [DataContract]
    public class TestingStrategyToolBarModel : ViewStateBase<TestingStrategyToolBarViewModel>
    {
        #region Import Mef-components
        [Import]
        private IEventManager DomainEventManager { get; set; }

        [Import]
        private IMefHost MefHost { get; set; }
        #endregion

        #region Fields
        private FrameworkElement _control = null;
        #endregion

        #region Constructos
        public TestingStrategyToolBarModel()
            : base(AddinSettings.AddinName)
        {

        }
        #endregion

        #region Properties
        /// <summary>
        /// Получить визуальный контрол панели
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                // The first read of Control creates the view model and passes it to
                // MefHost.ShowResource. The view is created only once, so it keeps the view model
                // from the first read.
                if (_control == null)
                {
                    ViewModel = new TestingStrategyToolBarViewModel(DomainEventManager);
                    MefHost.ShowResource(ViewModel);
                }

                // The null-coalescing assignment creates the view on the first read only.
                return _control ?? (_control = new TestingStrategyToolBarView(ViewModel));
            }
        }

        #endregion
    }
}
