/*
 * Toolbar view state that gets its ProgrammingToolBarViewModel from the imported MefHost the first
 * time Control is read, instead of through an import. The view model and control are then cached
 * together.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.Programming.ToolBar;
using GarsaVik.Client.ViewModel.Programming.ToolBar;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Models.Programming
{
    /// <summary>
    /// Represents the toolbar internal state item.
    /// </summary>
    [DataContract]
    internal class ModelProgrammingToolBar : ViewStateBase<ProgrammingToolBarViewModel>
    {
        [Import]
        private IMefHost MefHost { get; set; }

        private FrameworkElement _control;

        public ModelProgrammingToolBar()
            : base(null)
        {
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;
                
                // ViewModel is assigned only here in this class, so it is set when Control is
                // first read, and MefHost must already be imported by then.
                ViewModel = MefHost.FreeComponent<ProgrammingToolBarViewModel>();
                // The control receives the view model through its constructor, not through
                // DataContext.
                return (_control = new ProgrammingToolBarControl(ViewModel));
            }
        }
    }
}
