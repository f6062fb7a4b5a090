/*
 * Toolbar view state whose TradeToolBarViewModel is supplied by an MEF import that writes it
 * straight into ViewModel. The control is built on first access and bound to that view model, and
 * disposal clears the view model.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using Client.Contracts;
using Client.UIX;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.UIX.States.ToolBarPanels.Views;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Models
{
    [DataContract]
    internal class ModelTradeToolBar : ViewStateBase<TradeToolBarViewModel>
    {
        private FrameworkElement m_Control;

        public ModelTradeToolBar()
            :base(null)
        {
        }

        /// <summary>
        /// The imported view model goes straight into ViewModel. OnDisposing later clears it.
        /// </summary>
        [Import]
        TradeToolBarViewModel ToolBarViewModel
        {
            set { ViewModel = value; }
        }

        public override FrameworkElement Control
        {
            // Built once, with whatever ViewModel holds at that moment as DataContext; later
            // changes to ViewModel do not reach this control.
            get { return m_Control ?? (m_Control = new TradeToolBarControl {DataContext = ViewModel}); }
        }

        protected override void OnDisposing()
        {
            base.OnDisposing();
            // Cleared after the base disposal has run.
            ViewModel = null;
        }
    }
}
