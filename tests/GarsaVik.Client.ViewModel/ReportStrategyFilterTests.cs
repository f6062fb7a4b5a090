using System;
using System.Linq;
using GarsaVik.Client.ViewModel.Reports;
using Model;
using Model.Client;
using Tests.TradeModel;
using Xunit;

namespace Tests.ViewModel
{
    /// <summary>
    /// The reports' list of strategies (manual trades and each trade system) whose deals are shown.
    /// </summary>
    public class ReportStrategyFilterTests
    {
        [Fact]
        public void AfterALoginEveryStrategyStaysShown()
        {
            IEventManager events = new DomainEventService();
            var filter = new AutomaticSystemReportsVm(_ => { }, events);
            events.SearchStream(new AccountLoggedInEvent(null, true));

            // The deals that arrive later come without a choice of the toggle.
            filter.SetAutomaticAdviserNames(new[] { new Deal { StrategyId = Guid.NewGuid(), Comment = "[Grid] open" } }, null);

            Assert.True(filter.AllOptionsChecked);
            Assert.Equal(2, filter.TradeSystemsData.Count());
            Assert.All(filter.TradeSystemsData, item => Assert.True(item.Checked));
        }
    }
}
