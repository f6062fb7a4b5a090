using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ReportsCollector.ReportInfo;
using Xunit;

namespace Tests.Sender
{
    /// <summary>
    /// The sender's start and its report view model; MainViewModel and the windows need WPF, which
    /// does not load under Mono.
    /// </summary>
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
        public void TheConnectionCheckIsShownApartFromTheOtherDataInPriorityOrder()
        {
            Func<string, string, ReportData> entry = (name, value) => new ReportData { Name = name, Value = new List<string> { value } };
            var reports = new List<ReportDataResult>
            {
                new ReportDataResult { ReportName = "ConnectionInspector", Result = new List<ReportData> { entry("HTTP", "SendReportLoader,localhost,8080,200,15,OK") } },
                new ReportDataResult { ReportName = "GarsavikReportInfo", Result = new List<ReportData> { entry("garsaVik Marketplace works", "True") } },
                new ReportDataResult { ReportName = "Diagnostics", Result = new List<ReportData> { entry("Client Time", "10:00") } }
            };
            var view = new SendReport.ReportViewModel(reports, new ReportPriorityProcessor());

            var check = Assert.Single(view.ConnectionTestResultInfo);
            Assert.Equal(new[] { "localhost", "8080", "200", "OK" }, new[] { check.Host, check.Port, check.Status, check.Result });
            Assert.Equal(new[] { "Client Time", "garsaVik Marketplace works" }, view.Data.Select(d => d.Name));
        }
    }
}
