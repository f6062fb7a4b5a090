/*
 * Toolbar view state whose reports toolbar view model comes from an MEF import and is handed to
 * ViewModel and the control when the control is first created.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.UIX.States.ToolBarPanels.Views.Reports;
using GarsaVik.Client.ViewModel.Reports;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Models.Reports
{
    [DataContract]
    internal class ModelReportsToolBar : ViewStateBase<IReportsToolBarVm>
    {
        private FrameworkElement _control;

        [Import]
        private IReportsToolBarVm ReportsToolBarVm { get; set; }

        public ModelReportsToolBar()
            :base(null)
        {
        }

        public override FrameworkElement Control
        {
            // One expression copies the imported view model into ViewModel and into DataContext;
            // both happen once, on first access.
            get { return _control ?? (_control = new ReportsToolBarControl {DataContext = ViewModel = ReportsToolBarVm}); }
        }
    }
}
