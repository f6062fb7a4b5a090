using System.ComponentModel.Composition;
using Client.Contracts;
using Client.UIX;
using GarsaVik.Client.ViewModel.Chart;
using Model;

namespace Client.View
{
    /// <summary>
    /// The order management of the trading systems' management (programming) workspace, which the
    /// main window hands on while that workspace is open: the order windows of the trade workspace,
    /// whose tick charts the workspace's own chart view manager makes.
    /// </summary>
    [Export(typeof(FileConverterClientScope))]
    public sealed class ManagementWindowOrderManagement : WindowOrderManagement, FileConverterClientScope
    {
        private readonly IManagementChartViewManager chartViewManager;

        public ManagementWindowOrderManagement(IEventManager eventManager, IManagementChartViewManager chartViewManager, IUserSettingsProvider userSettingsProvider,
            XmlClientSettingsProvider clientSettings)
            : base(eventManager, userSettingsProvider, clientSettings)
        {
            this.chartViewManager = chartViewManager;
        }

        protected override IChartManager ChartManager
        {
            get { return chartViewManager; }
        }
    }
}
