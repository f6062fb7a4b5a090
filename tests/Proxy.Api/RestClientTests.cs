using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using GarsaVik.PP.Infrastructure.External.Contracts;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
using Proxy.Api.Bars;
using Proxy.Api.Bars.DTO;
using Proxy.Api.Common;
using Proxy.Api.Factory;
using Proxy.Api.Helpers;
using Proxy.Api.Login;
using Proxy.Api.Login.DTO;
using Xunit;

namespace Tests.ProxyApi
{
    /// <summary>
    /// A loopback REST host: answers each request with the next queued reply and keeps what came in.
    /// </summary>
    internal sealed class LoopbackRestHost : IDisposable
    {
        internal sealed class Received
        {
            public string Method, Path, Body;
            public NameValueCollection Headers;
        }

        private readonly HttpListener _listener = new HttpListener();
        private readonly Queue<Tuple<int, string, string>> _replies = new Queue<Tuple<int, string, string>>();
        public readonly List<Received> Requests = new List<Received>();
        public readonly string Address;

        public LoopbackRestHost()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Address = "http://" + IPAddress.Loopback + ":" + port + "/";
            _listener.Prefixes.Add(Address);
            _listener.Start();
            Task.Run(() => Serve());
        }

        public void Reply(int status, string body, string sessionId = null)
        {
            lock (_replies) _replies.Enqueue(Tuple.Create(status, body, sessionId));
        }

        private void Serve()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = _listener.GetContext(); } catch (Exception) { return; }
                using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                    lock (Requests) Requests.Add(new Received { Method = context.Request.HttpMethod, Path = context.Request.Url.AbsolutePath, Headers = context.Request.Headers, Body = reader.ReadToEnd() });
                Tuple<int, string, string> reply;
                lock (_replies) reply = _replies.Dequeue();
                context.Response.StatusCode = reply.Item1;
                if (reply.Item3 != null) context.Response.Headers.Add("sessionId", reply.Item3);
                byte[] bytes = Encoding.UTF8.GetBytes(reply.Item2);
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            _listener.Close();
        }
    }

    public class RestClientTests
    {
        [Fact]
        public void LoginThenTradeCallSendRouteBodyAndSessionHeadersAndReadDtos()
        {
            var creator = new ProxyWrapperCreator();
            Guid ticket = Guid.NewGuid(), session = Guid.NewGuid(), positionId = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, "\"" + ticket + "\"", session.ToString());
                Guid answer = creator.GetInstance<ILoginService>(host.Address).Login(new LoginInfoDto { Login = "trader", Password = "secret", DeviceId = "pc-1" });

                var login = host.Requests[0];
                Assert.Equal(ticket, answer);
                Assert.Equal(new[] { "POST", "/account/login" }, new[] { login.Method, login.Path });
                Assert.Contains("\"login\":\"trader\"", login.Body);
                Assert.Null(login.Headers["userSessionId"]);
                Assert.True(Guid.TryParse(login.Headers["transactionId"], out _));
                Assert.Equal(session, creator.SessionId);

                creator.Ticket = answer;
                host.Reply(200, "{\"startingBalanceValue\":12.5,\"isLastPack\":true}");
                var closed = creator.GetInstance<ITradeService>(host.Address)
                    .GetClosedPositions(new PositionCloseInfoInputDTO { PositionId = positionId }, "100");

                var trade = host.Requests[1];
                Assert.Equal(new[] { "POST", "/order/get-closed-positions/100" }, new[] { trade.Method, trade.Path });
                Assert.Contains(positionId.ToString(), trade.Body);
                Assert.Equal(ticket.ToString(), trade.Headers["userSessionId"]);
                Assert.Equal(session.ToString(), trade.Headers["sessionId"]);
                Assert.NotEqual(login.Headers["transactionId"], trade.Headers["transactionId"]);
                Assert.Equal(12.5m, closed.StartingBalanceValue);
                Assert.True(closed.IsLastPack);
            }
        }

        [Fact]
        public void BodilessGetAndErrorAnswer()
        {
            var creator = new ProxyWrapperCreator();
            using (var host = new LoopbackRestHost())
            {
                var trade = creator.GetInstance<ITradeService>(host.Address);
                host.Reply(200, "[{\"instrumentId\":\"" + Guid.Empty + "\"}]");
                trade.GetMultiComissions();
                Assert.Equal(new[] { "GET", "/account/get-multi-comissions", "" }, new[] { host.Requests[0].Method, host.Requests[0].Path, host.Requests[0].Body });

                // The caller reads the server's error contract from the exception message.
                host.Reply(400, "{\"Error code\":401}");
                var error = Assert.Throws<WebException>(() => trade.GetAllAccountsForCurrentUser());
                Assert.Equal("{\"Error code\":401}", error.Message);
                Assert.Null(creator.SessionId);
            }
        }

        [Fact]
        public void BuildingBarsNotFoundMapsTo500AndInstrumentNotFoundTo404()
        {
            Assert.Equal(HttpStatusCode.InternalServerError, ErrorCode.BuidingBarsNotFound.GetHttpStatusCode());
            Assert.Equal(HttpStatusCode.NotFound, ErrorCode.InstrumentNotFound.GetHttpStatusCode());
        }

        [Fact]
        public void SessionRotatedOnResultlessCallIsSentNext()
        {
            var creator = new ProxyWrapperCreator { SessionId = Guid.NewGuid() };
            Guid rotated = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                var trade = creator.GetInstance<ITradeService>(host.Address);
                host.Reply(200, "", rotated.ToString());
                trade.CancelOperation(Guid.NewGuid());
                host.Reply(200, "[]");
                trade.GetMultiComissions();

                Assert.Equal(rotated.ToString(), host.Requests[1].Headers["sessionId"]);
            }
        }

        [Fact]
        public void BarsPackByPeriodIsReadFromDeflatedJson()
        {
            const string json = "[{\"time\":\"01/02/2020 10:30:00\",\"barOpenPrice\":1.1,\"barClosePrice\":1.2,\"barHighPrice\":1.3,\"barLowPrice\":1.0,\"volume\":42}]";
            byte[] pack;
            using (var packed = new MemoryStream())
            {
                using (var deflate = new DeflateStream(packed, CompressionMode.Compress))
                {
                    byte[] raw = Encoding.UTF8.GetBytes(json);
                    deflate.Write(raw, 0, raw.Length);
                }
                pack = packed.ToArray();
            }
            string answer;
            using (var stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(byte[])).WriteObject(stream, pack);
                answer = Encoding.UTF8.GetString(stream.ToArray());
            }

            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, answer);
                byte[] got = new ProxyWrapperCreator().GetInstance<IBarsService>(host.Address).GetBarsPackByPeriod(new PeriodBarGetDto { TimeCount = 1 });
                var bars = Serializer<List<BarDto>>.DeserializeBarsPack(got);

                Assert.Equal("/bars-history/get-bars-pack-period", host.Requests[0].Path);
                var bar = Assert.Single(bars);
                Assert.Equal(new DateTime(2020, 1, 2, 10, 30, 0, DateTimeKind.Utc), bar.Time);
                Assert.Equal(new[] { 1.1, 1.2, 1.3, 1.0 }, new[] { bar.Open, bar.Close, bar.High, bar.Low });
                Assert.Equal(42, bar.Volume);
            }
        }
    }
}
