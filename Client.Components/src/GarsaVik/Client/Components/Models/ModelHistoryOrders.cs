/*
 * Provides a history-orders panel model. When the base class asks for its view model, it builds a
 * HistoryOrdersViewModel from imported services and stores that view model on the shared analysis
 * context. The imports are protected, so the reports subclass can pass the same services to its
 * own view model.
 */
using System.ComponentModel.Composition;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Quotes.Grouping;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using GarsaVik.Model.Client.TradeConstructor;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.Contracts;
using Client.Contracts;
using Model.Client;
using Model;
using System.Windows;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Notifications;
using GarsaVik.Client.ViewModel.Reports;
using System.Runtime.Serialization;
using Model.Client20.Representations;
using Model.Client20.DataAccess;


namespace GarsaVik.Client.Components.Models
{
    [DataContract]
	internal class ModelHistoryOrders : BaseHistoryModel<HistoryOrdersViewModel>
    {
        #region Calculated + Constant + Variables

        #endregion

        #region .ctor
        public ModelHistoryOrders()
        {
            // The positions table in the base settings is made visible at construction, before any
            // view model exists.
            PositionsTableSettings.VisibleContent = Visibility.Visible;
        }
        #endregion

        #region Protected properties

        /// <summary>
        /// This is protected rather than private, so the reports subclass can reuse this import
        /// when it builds its own view model.
        /// </summary>
        [Import]
        protected ITradeServerProcessor ClientTradeProcessor { get; set; }

        [Import]
        protected IInstrumentsVm InstrumentsVm { get; set; }

        [Import]
        protected IHistoryPositionProcessor ClientHistoryPositionProcessor { get; set; }

        [Import]
        protected IReportsToolBarVm ReportsToolBarVm { get; set; }

        [Import]
        protected IDomainEventManager DomainEventManager { get; set; }

        [Import]
        protected TradeVm TradeVm { get; set; }
        #endregion

        #region Private properties

        [Import]
        private IAnalyseContext AnalyseContext { get; set; }

        #endregion

        #region Protected methods

		/// <summary>
		/// All imported services are used here, so composition must finish before the base calls
		/// this method. A service that was never imported is passed into the view model as null.
		/// </summary>
		protected override BaseHistoryOrdersVm CreateHistoryViewModel()
        {
            var viewModel = new HistoryOrdersViewModel(ClientTradeProcessor,
                new FactoryHistoryTradeVm(ClientTradeProcessor, InstrumentsVm),
                ClientHistoryPositionProcessor,
                ReportsToolBarVm, DomainEventManager, TradeVm);

            // The context keeps only the latest instance, so a second call replaces the view model
            // stored by the first.
            AnalyseContext.HistoryOrdersVm = viewModel;

            return viewModel;
        }

        #endregion
    }
}
