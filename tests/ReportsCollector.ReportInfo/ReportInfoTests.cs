using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Ionic.Zip;
using ReportsCollector.ReportInfo;
using Xunit;

namespace Tests.ReportsCollector
{
    [Collection("SendReportLoader")]
    public class ReportInfoTests
    {
        private static Tuple<int, string, string[]> Answer(int status, string body, params string[] headers)
        {
            return LoopbackSite.Answer(status, body, headers);
        }

        [Fact]
        public async Task PrepareReportsCollectsTheFiveReportsSortedByPriority()
        {
            using (var site = new LoopbackSite(path => Answer(200, "")))
            {
                var reports = await new ReportModelCreator(new ReportsFactory()).PrepareReports();
                Assert.Equal(new[] { "Diagnostics", "ConnectionInspector", "DefendersReportInfo", "GarsavikReportInfo", "NetworkReportInfo" },
                    reports.Select(r => r.ReportName));

                var names = new ReportPriorityProcessor().SortReportsData(reports).Select(d => d.Name).ToList();
                Assert.Equal("Client Time", names[0]);
                Assert.True(names.IndexOf("OS") < names.IndexOf("garsaVik Marketplace works"));
                Assert.True(names.IndexOf("garsaVik Marketplace works") < names.IndexOf("IsFirewallOn"));
                Assert.Equal("HTTP", names.Last());

                var http = reports[1].Result.Single().Value[0].Split(',');
                Assert.Equal(new[] { "SendReportLoader", "localhost", new Uri(site.Address).Port.ToString(), "200" }, http.Take(4));
                Assert.Equal("OK", http[5]);
                Assert.StartsWith(Environment.OSVersion.VersionString, reports[0].Result.Single(d => d.Name == "OS").Value[0]);
            }

            using (new LoopbackSite(path => Answer(503, "")))
            {
                var http = (await new ConnectionInspector().GetReportsInfo()).Result.Single().Value[0].Split(',');
                Assert.Equal("503", http[3]);
                Assert.Equal("Not OK", http[5]);
            }
        }

        [Fact]
        public async Task PrepareAndSendZipsTheSerializedReportsWithTheLogsAndUploadsNothingWithoutCertificate()
        {
            var logs = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "logs-" + Path.GetRandomFileName())).FullName;
            File.WriteAllText(Path.Combine(logs, "Garsavik.Client.log"), "log line");
            var reports = new List<ReportDataResult>
            {
                new ReportDataResult { ReportName = "Diagnostics", Result = new List<ReportData> { new ReportData { Name = "OS", Value = new List<string> { "Windows" } } } }
            };
            var report = new ReportDto { Id = Guid.NewGuid() };

            using (var site = new LoopbackSite(path => Answer(200, "")))
            {
                var sender = new ReportSender(new Serializer(), new Zipper(), null, new LogsGrabber(logs));
                Assert.False(await sender.PrepareAndSend(reports, report));
                Assert.Equal(new[] { "/api/v1/report/certificate" }, site.Requests.Select(r => r.Path));
            }

            var zipPath = Path.GetTempPath() + @"\melvaViaTemp\" + report.Id + ".zip";
            using (var zip = ZipFile.Read(zipPath))
            {
                var log = new MemoryStream();
                zip["Garsavik.Client.log"].Extract(log);
                Assert.Equal("log line", Encoding.UTF8.GetString(log.ToArray()));
                var serialized = new MemoryStream();
                zip["Diagnostics.garsavik"].Extract(serialized);
                serialized.Position = 0;
                var read = (ReportDataResult)new DataContractSerializer(typeof(ReportDataResult)).ReadObject(serialized);
                Assert.Equal("Windows", read.Result.Single(d => d.Name == "OS").Value[0]);
            }
            File.Delete(zipPath);
            TempFolderManager.RemoveTempFolder();
            Directory.Delete(logs, true);
        }

        [Fact]
        public async Task SendUploadsNoMetadataWithoutCertificate()
        {
            var metadata = new ManualResetEventSlim();
            // The loopback site speaks plain HTTP, so the certificate check fails.
            using (var site = new LoopbackSite(path =>
            {
                if (path == "/api/v1/report") metadata.Set();
                return path.EndsWith("certificate") ? Answer(200, "", "ExecutedTime", "12345") : Answer(200, "true");
            }))
            {
                Assert.False(await new ReportSender().Send(new List<ReportDataResult>(), new ReportDto { Id = Guid.NewGuid() }));
                Assert.False(metadata.Wait(2000), "the report metadata went out without a valid certificate");
            }
        }

        [Fact]
        public async Task SendUploadsMetadataChecksumAndArchiveToTheSite()
        {
            using (var site = new LoopbackSite(path => path.EndsWith("certificate") ? Answer(200, "", "ExecutedTime", "12345") : Answer(200, "true")))
            {
                var report = new ReportDto { Id = Guid.NewGuid(), UserText = "user text" };
                Assert.True(await new SendService().Send(report, Encoding.UTF8.GetBytes("zip bytes"), @"\" + report.Id + ".zip", null));

                Assert.Equal(new[] { "/api/v1/report/certificate", "/api/v1/report", "/api/v1/report/crc", "/api/v1/report/upload" },
                    site.Requests.Select(r => r.Path));
                // MD5 of the ExecutedTime header goes with every later call.
                Assert.All(site.Requests.Skip(1), r => Assert.Equal("827ccb0eea8a706c4c34a16891f84e7b", r.Headers["CertificateHash"]));
                Assert.Contains("user text", site.Requests[1].Body);
                Assert.Matches("^\"?[0-9a-f]{32}\"?$", site.Requests[2].Body);
                Assert.Contains("zip bytes", site.Requests[3].Body);
            }
        }

        /// <summary>One thread that runs what is posted to it, as the UI thread does; the send starts on it.</summary>
        private sealed class UiThreadContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> posted = new BlockingCollection<Action>();

            public override void Post(SendOrPostCallback d, object state) => posted.Add(() => d(state));

            public static Task<T> Run<T>(Func<Task<T>> start)
            {
                var result = new TaskCompletionSource<Task<T>>();
                new Thread(() =>
                {
                    var context = new UiThreadContext();
                    SetSynchronizationContext(context);
                    var task = start();
                    task.ContinueWith(t => context.posted.CompleteAdding());
                    foreach (var action in context.posted.GetConsumingEnumerable()) action();
                    result.SetResult(task);
                }) { IsBackground = true }.Start();
                return result.Task.Unwrap();
            }
        }

        [Fact]
        public void SendStartedOnTheUiThreadReachesTheUpload()
        {
            using (var site = new LoopbackSite(path => path.EndsWith("certificate") ? Answer(200, "", "ExecutedTime", "12345") : Answer(200, "true")))
            {
                var send = UiThreadContext.Run(() => new SendService().Send(new ReportDto { Id = Guid.NewGuid() }, new byte[] { 1 }, "a.zip", null));
                Assert.True(send.Wait(10000), "the send hangs on the UI thread");
                Assert.True(send.Result);
                Assert.Equal("/api/v1/report/upload", site.Requests.Last().Path);
            }
        }

        [Fact]
        public async Task RefusalComesBackAsTheSendersErrorAndStopsTheUpload()
        {
            using (var site = new LoopbackSite(path => path.EndsWith("certificate") ? Answer(200, "", "ExecutedTime", "1") : Answer(406, "\"2031-02-03T04:05:00Z\"")))
            {
                var sendService = new SendService();
                Assert.False(await sendService.Send(new ReportDto { Id = Guid.NewGuid() }, new byte[] { 1 }, "a.zip", null));
                Assert.Equal(HttpStatusCode.NotAcceptable, sendService.StatusCode);
                Assert.Equal(new DateTime(2031, 2, 3, 4, 5, 0, DateTimeKind.Utc), sendService.UnblockTimeExpiring);
                Assert.Equal(2, site.Requests.Count);
            }

            // An OK certificate reply without the ExecutedTime header ends the send before the metadata.
            using (var site = new LoopbackSite(path => Answer(200, "true")))
            {
                Assert.False(await new SendService().Send(new ReportDto(), new byte[] { 1 }, "a.zip", null));
                Assert.Single(site.Requests);
            }
        }
    }
}
