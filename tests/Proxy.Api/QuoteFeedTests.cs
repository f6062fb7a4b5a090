using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading.Tasks;
using GarsaVik.DTO;
using Proxy.Api.Common;
using Proxy.Api.Factory;
using Proxy.Api.Helpers;
using Proxy.Api.Ouotes;
using Proxy.Api.Ouotes.DTO;
using Xunit;

namespace Tests.ProxyApi
{
    public class QuoteFeedTests
    {
        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0; read < count;)
                read += stream.Read(data, read, count - read);
            return data;
        }

        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Init finds the end point through a pattern that stays in the hidden string table, so the
        /// test hands the client its connected socket and starts its receiving, as Init does.
        /// </summary>
        private static void HandSocket(IOuotesProxyOperations client, IPEndPoint endPoint)
        {
            var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.Connect(endPoint);
            client.GetType().GetField("socket", Private).SetValue(client, socket);
            client.GetType().GetMethod("StartReceiving", Private).Invoke(client, null);
        }

        private static void WriteFrame(NetworkStream stream, ServiceMessage message)
        {
            byte[] body = Serializer<ServiceMessage>.Serialize(message);
            stream.Write(BitConverter.GetBytes(body.Length), 0, 4);
            stream.Write(body, 0, body.Length);
        }

        [Fact]
        public void SessionMessageGoesOutFramedAndQuoteDeltasComeBackDecoded()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var endPoint = (IPEndPoint)listener.LocalEndpoint;
            var client = new ProxyWrapperCreator().GetInstance<IOuotesProxyOperations>(endPoint.ToString());
            var received = new TaskCompletionSource<IList<Quote>>();
            client.NewQuotes += quotes => received.TrySetResult(quotes);
            Guid sessionId = Guid.NewGuid();
            try
            {
                client.GetType().GetField("currentSessionId", Private).SetValue(client, sessionId);
                HandSocket(client, endPoint);
                client.GetType().GetMethod("SendSessionId", Private).Invoke(client, null);

                using (var server = listener.AcceptTcpClient())
                {
                    var stream = server.GetStream();
                    int size = BitConverter.ToInt32(ReadExactly(stream, 4), 0);
                    Assert.Equal(sessionId, Serializer<ClientMessage>.Deserialize(ReadExactly(stream, size)).SessionId);

                    var etalon = new DateTime(2020, 1, 2, 10, 30, 0);
                    WriteFrame(stream, new ServiceMessage
                    {
                        Quotes = new List<Quote>
                        {
                            new Quote { InstrumentId = InstrumentIdentificators.EurUsd, Bid = 1.1m },
                            new Quote { InstrumentId = InstrumentIdentificators.UsdJpy, Ask = 110.5m }
                        },
                        // [code, delta] pairs: code 100 + id is an ask; deltas for one key add up.
                        Deltas = new List<long> { 1, 25, 103, -7, 1, 5 },
                        EtalonTime = etalon,
                        DeltaTicks = 10
                    });

                    Assert.True(received.Task.Wait(10000));
                    var quotes = received.Task.Result;
                    Assert.Equal(new[] { InstrumentIdentificators.EurUsd, InstrumentIdentificators.UsdJpy, InstrumentIdentificators.EurUsd }, quotes.Select(q => q.InstrumentId).ToArray());
                    Assert.Equal(new[] { 1.10025m, 0m, 1.1003m }, quotes.Select(q => q.Bid).ToArray());
                    Assert.Equal(new[] { 0m, 110.493m, 0m }, quotes.Select(q => q.Ask).ToArray());
                    Assert.All(quotes, q => Assert.Equal(etalon.AddTicks(10).Ticks, q.Time.Ticks));
                }
            }
            finally
            {
                client.Dispose();
                listener.Stop();
            }
        }

        [Fact]
        public void PositionAndBalanceAlertsComeBackAsTheirNotifications()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var endPoint = (IPEndPoint)listener.LocalEndpoint;
            var client = new ProxyWrapperCreator().GetInstance<IOuotesProxyOperations>(endPoint.ToString());
            var alerts = new BlockingCollection<NotificationBaseDTO>();
            var errors = new ConcurrentQueue<Exception>();
            client.NewAlert += alerts.Add;
            client.Error += errors.Enqueue;
            try
            {
                HandSocket(client, endPoint);

                using (var server = listener.AcceptTcpClient())
                {
                    var position = new NotificationPositionsDTO { Id = Guid.NewGuid(), AccountNumbers = new[] { "100", "200" }, Type = NotificationPositionsDTO.ModificationType.Closed, PositionId = Guid.NewGuid(), Timestamp = 1577961000000 };
                    var balance = new NotificationBalanceDTO { Id = Guid.NewGuid(), IsExclude = true, AccountNumbers = new[] { "100" }, AccountId = Guid.NewGuid(), ModificationType = NotificationBalanceDTO.ModificationReasone.MoneyTransactions };
                    var stream = server.GetStream();
                    WriteFrame(stream, new ServiceMessage { Alert = position });
                    WriteFrame(stream, new ServiceMessage { Alert = balance });

                    Assert.True(alerts.TryTake(out var first, 10000));
                    Assert.True(alerts.TryTake(out var second, 10000));
                    Assert.Empty(errors);
                    var gotPosition = Assert.IsType<NotificationPositionsDTO>(first);
                    Assert.Equal(new object[] { position.Id, false, position.Type, position.PositionId, position.Timestamp }, new object[] { gotPosition.Id, gotPosition.IsExclude, gotPosition.Type, gotPosition.PositionId, gotPosition.Timestamp });
                    Assert.Equal(position.AccountNumbers, gotPosition.AccountNumbers);
                    var gotBalance = Assert.IsType<NotificationBalanceDTO>(second);
                    Assert.Equal(new object[] { balance.Id, true, balance.AccountId, balance.ModificationType }, new object[] { gotBalance.Id, gotBalance.IsExclude, gotBalance.AccountId, gotBalance.ModificationType });
                    Assert.Equal(balance.AccountNumbers, gotBalance.AccountNumbers);
                }
            }
            finally
            {
                client.Dispose();
                listener.Stop();
            }
        }

        [Fact]
        public void TickOffsetOfAFrameWithoutEtalonTimeCountsFromTheLastEtalonTime()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var endPoint = (IPEndPoint)listener.LocalEndpoint;
            var client = new ProxyWrapperCreator().GetInstance<IOuotesProxyOperations>(endPoint.ToString());
            var received = new BlockingCollection<IList<Quote>>();
            client.NewQuotes += received.Add;
            try
            {
                HandSocket(client, endPoint);

                using (var server = listener.AcceptTcpClient())
                {
                    var stream = server.GetStream();
                    var etalon = new DateTime(2020, 1, 2, 10, 30, 0);
                    WriteFrame(stream, new ServiceMessage
                    {
                        Quotes = new List<Quote> { new Quote { InstrumentId = InstrumentIdentificators.EurUsd, Bid = 1.1m } },
                        Deltas = new List<long> { 1, 25 },
                        EtalonTime = etalon,
                        DeltaTicks = 10
                    });
                    WriteFrame(stream, new ServiceMessage { Deltas = new List<long> { 1, 5 }, DeltaTicks = 20 });

                    Assert.True(received.TryTake(out var first, 10000));
                    Assert.True(received.TryTake(out var second, 10000));
                    Assert.Equal(etalon.AddTicks(10).Ticks, Assert.Single(first).Time.Ticks);
                    Assert.Equal(etalon.AddTicks(20).Ticks, Assert.Single(second).Time.Ticks);
                }
            }
            finally
            {
                client.Dispose();
                listener.Stop();
            }
        }
    }
}
