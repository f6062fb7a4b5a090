using System.Linq;
using GarsaVik.Client.ViewModel.Log;
using GarsaVik.Model.Client.Log;
using Model.Client;
using Xunit;

namespace Tests.ViewModel
{
    /// <summary>The groups of the system log's entries, by which the log view's filters keep rows.</summary>
    public class SystemLogGroupsTests
    {
        [Fact]
        public void EachEntryTakesTheGroupThatItsEventNames()
        {
            var systemLog = new SystemLogService(null, null);
            systemLog.WriteEvent(LogEvent.V_304_C_ErrorOccurred);
            systemLog.WriteEvent(LogEvent.TradePermitted, "EURUSD");
            systemLog.WriteEvent(LogEvent.StartTesting, "MA cross", "2024");
            systemLog.WriteEvent(LogEvent.ReportSaved, "report.pdf");

            // The rows of the log view, whose Group the Error, Trade, Testing and Info filters compare.
            var groups = systemLog.Entries.Select(e => new LogEntryViewModel(e).Group).ToArray();
            Assert.Equal(new[] { LogGroup.Error, LogGroup.Trade, LogGroup.Testing, LogGroup.Info }, groups);
        }
    }
}
