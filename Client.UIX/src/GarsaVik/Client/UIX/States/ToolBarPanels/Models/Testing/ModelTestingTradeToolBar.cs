/*
 * Toolbar view state whose control is built from the imported ITestingContext, not from ViewModel.
 * This class never assigns ViewModel, and OnDisposing clears it after base disposal.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.Contracts;
using Client.UIX;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.UIX.States.ToolBarPanels.Views.Testing;
using GarsaVik.Client.ViewModel.Testing;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Models.Testing
{
    [DataContract]
    internal class ModelTestingTradeToolBar : ViewStateBase<TradeToolBarViewModel>
    {
        private FrameworkElement _control;

        public ModelTestingTradeToolBar()
            : base(null)
        {
        }
 
        [Import]
        private ITestingContext TestingContext { get; set; }

        public override FrameworkElement Control
        {
            // Created once on first access; TestingContext must already be imported then.
            get { return _control ?? (_control = new TestingTradeToolBarControl(TestingContext)); }
        }

        protected override void OnDisposing()
        {
            base.OnDisposing();
            ViewModel = null;
        }
    }
}
