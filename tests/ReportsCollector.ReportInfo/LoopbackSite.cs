using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;

namespace Tests.ReportsCollector
{
    /// <summary>
    /// A loopback HTTP listener standing for the upload site; the SendReportLoader setting is
    /// pointed at it. Answer gives status, body and header pairs for each request path.
    /// </summary>
    internal sealed class LoopbackSite : IDisposable
    {
        internal sealed class Request
        {
            public string Method, Path, Body;
            public NameValueCollection Headers;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Func<string, Tuple<int, string, string[]>> _answer;

        public readonly List<Request> Requests = new List<Request>();

        public string Address { get; private set; }

        public LoopbackSite(Func<string, Tuple<int, string, string[]>> answer)
        {
            _answer = answer;
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://localhost:" + port + "/";
            _listener.Prefixes.Add(Address);
            _listener.Start();
            _listener.BeginGetContext(OnContext, null);
            SetSendReportLoader(Address);
        }

        private void OnContext(IAsyncResult ar)
        {
            HttpListenerContext context;
            try { context = _listener.EndGetContext(ar); } catch (Exception) { return; }
            _listener.BeginGetContext(OnContext, null);
            var request = new Request
            {
                Method = context.Request.HttpMethod,
                Path = context.Request.Url.AbsolutePath,
                Body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd(),
                Headers = new NameValueCollection(context.Request.Headers)
            };
            lock (Requests) Requests.Add(request);
            var answer = _answer(request.Path);
            context.Response.StatusCode = answer.Item1;
            for (var i = 0; i < answer.Item3.Length; i += 2) context.Response.Headers[answer.Item3[i]] = answer.Item3[i + 1];
            var bytes = Encoding.UTF8.GetBytes(answer.Item2);
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        public static Tuple<int, string, string[]> Answer(int status, string body, params string[] headers)
        {
            return Tuple.Create(status, body, headers);
        }

        /// <summary>
        /// Writes the setting into the running configuration file and reloads it; Mono's
        /// RefreshSection does nothing, so its cached configuration is dropped as well.
        /// </summary>
        private static void SetSendReportLoader(string address)
        {
            var config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            config.AppSettings.Settings.Remove("SendReportLoader");
            config.AppSettings.Settings.Add("SendReportLoader", address);
            config.Save(ConfigurationSaveMode.Modified);
            ConfigurationManager.RefreshSection("appSettings");
            var system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.NonPublic | BindingFlags.Static)?.GetValue(null);
            system?.GetType().GetField("cfg", BindingFlags.NonPublic | BindingFlags.Instance)?.SetValue(system, null);
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
