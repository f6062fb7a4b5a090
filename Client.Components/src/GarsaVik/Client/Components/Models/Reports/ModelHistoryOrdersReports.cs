/*
 * Provides the reports variant of the history-orders model. It builds a HistoryOrdersReportsVm
 * from the inherited imported services plus an imported reports context, and stores it on that
 * context.
 */
using System.Runtime.Serialization;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.Reports;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Client.ViewModel.Workspace;
using Model.Client;
using Model;
using System.ComponentModel.Composition;
using Model.Client20.DataAccess;

namespace GarsaVik.Client.Components.Models.Reports
{
    using global::Model.Client20.Representations;

    [DataContract]
	internal sealed class ModelHistoryOrdersReports : ModelHistoryOrders
    {
        #region .ctor

        public ModelHistoryOrdersReports()
        {
        }

        #endregion

        #region Private properties

        [Import]
        private IReportsContext ReportsContext { get; set; }

        #endregion

		protected override BaseHistoryOrdersVm CreateHistoryViewModel()
        {
            var viewModel = new HistoryOrdersReportsVm(ClientTradeProcessor,
                                                       new FactoryHistoryTradeVm(ClientTradeProcessor, InstrumentsVm),
                                                       ClientHistoryPositionProcessor,
                                                       ReportsToolBarVm, DomainEventManager, TradeVm, ReportsContext);

            // The override does not call the base method, so this view model is stored on the
            // reports context and the analysis context is left unchanged.
            ReportsContext.HistoryOrdersVm = viewModel;

            return viewModel;
        }
    }
}
