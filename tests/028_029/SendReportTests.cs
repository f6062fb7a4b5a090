using System;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ReportsCollector.ReportInfo;
using Tests.ReportsCollector;
using Xunit;

namespace Tests.Sender
{
    /// <summary>
    /// The sender's start and its report view model; MainViewModel and the windows need WPF, which
    /// does not load under Mono.
    /// </summary>
    [Collection("SendReportLoader")]
    public class SendReportTests
    {
        [Fact]
        public void ArgumentsFromTheTerminalAreParsedAfterTheirFirstColon()
        {
            var program = Type.GetType("SendReport.Settings.Program, SendReport", true);
            program.GetMethod("ParseArgs", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[]
            {
                new[] { "-userid:42", "-useremail:user@mail.example", "-currentCulture:de-DE", "-errormessage:Error: no file", "-other:1" }
            });

            Func<string, object> field = name => program.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Equal("42", field("_userId"));
            Assert.Equal("user@mail.example", field("_userEmail"));
            Assert.Equal("de-DE", field("_currentCulture"));
            Assert.Equal("Error: no file", field("_errorMessage"));
        }

        [Fact]
        public async Task CollectedReportsShowTheConnectionCheckApartFromTheOtherData()
        {
            using (var site = new LoopbackSite(path => LoopbackSite.Answer(200, "")))
            {
                var reports = await new ReportModelCreator(new ReportsFactory()).PrepareReports();
                var view = new SendReport.ReportViewModel(reports, new ReportPriorityProcessor());

                var check = Assert.Single(view.ConnectionTestResultInfo);
                Assert.Equal(new[] { "localhost", new Uri(site.Address).Port.ToString(), "200", "OK" },
                    new[] { check.Host, check.Port, check.Status, check.Result });
                Assert.DoesNotContain(view.Data, d => d.Name == "HTTP");
                Assert.Equal("Client Time", view.Data.First().Name);
            }
        }
    }
}
