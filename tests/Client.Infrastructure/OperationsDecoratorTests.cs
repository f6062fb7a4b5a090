using System;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Text.RegularExpressions;
using GarsaVik.Client.Infrastructure;
using GarsaVik.Client.Infrastructure.Protobuf;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Signals;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Proxy.Api.Helpers;
using Proxy.Api.Login.DTO;
using Proxy.Api.Ouotes.DTO;
using Proxy.Api.Ouotes.Enum;
using Tests.ProxyApi;
using Xunit;

namespace Tests.Infrastructure
{
    public class OperationsDecoratorTests
    {
        private static OperationsDecorator Create(LoopbackRestHost host, Bus bus = null, string quotes = "127.0.0.1:1")
        {
            return new OperationsDecorator(bus ?? new Bus(), new NoRepositories(), null, new InlineContext(), new LoopbackSettings(host.Address, quotes));
        }

        private static T Error<T>(Action call) where T : Exception
        {
            return Assert.IsType<T>(Assert.Throws<AggregateException>(call).InnerException);
        }

        [Fact]
        public void FailedCallsComeBackAsServerErrorsWithTheServersCode()
        {
            using (var host = new LoopbackRestHost())
            {
                var operations = Create(host);
                host.Reply(404, "{\"Error code\":90008}");
                Assert.Equal(ServerErrorCode.TradeAccountsNotFound, Error<ServerException>(() => operations.GetAccountsForCurrentUser().Wait()).ErrorCode);
                host.Reply(500, "not json");
                Assert.Equal(ServerErrorCode.UnableToProcessRequest, Error<ServerException>(() => operations.GetAllSystemUsers().Wait()).ErrorCode);
            }
        }

        [Fact]
        public void TradeAccountLoginBuildsTheAccountFromItsConditionsInstrumentsAndPositions()
        {
            Guid accountId = Guid.NewGuid(), usd = Guid.NewGuid(), eur = Guid.NewGuid(), eurUsd = Guid.NewGuid();
            var bus = new Bus();
            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, "{\"accountNumber\":\"7001\",\"currency\":\"" + usd + "\",\"accountType\":1,\"defaultWeekDayLeverage\":100,\"additionalRoles\":1}");
                host.Reply(200, "{\"accountTradeConditions\":{\"minLot\":0.01,\"maxLot\":50},\"instrumentTradeConditions\":[{\"instrumentId\":\"" + eurUsd + "\",\"commission\":2}]}");
                host.Reply(200, "[{\"instrumentId\":\"" + eurUsd + "\",\"instrumentName\":\"EURUSD\",\"priceScale\":5,\"lotSize\":100000,\"lastAsk\":1.1,\"lastBid\":1.1,"
                    + "\"baseCurrency\":{\"currencytId\":\"" + eur + "\",\"currencyName\":\"EUR\"},\"quotationCurrency\":{\"currencytId\":\"" + usd + "\",\"currencyName\":\"USD\"}}]");
                host.Reply(200, "{\"position\":[{\"positionId\":\"" + Guid.NewGuid() + "\",\"orders\":[]}],\"accountInfo\":{\"balance\":250.5}}");

                var account = Assert.IsType<ClientAccount>(Create(host, bus).LoginTradeAccount(accountId).Result);

                Assert.Equal(new[] { "/account/login-into-account", "/order/get-trade-conditions", "/order/get-instruments", "/order/get-open-positions" }, host.Requests.Select(r => r.Path));
                Assert.Equal(new object[] { accountId, "7001", 250.5m, "USD", 100, 50m }, new object[] { account.Id, account.Number, account.Balance, account.Currency.Symbol, account.DefaultWeekDayLeverage, account.TradeAccountType.MaxLot });
                var level = Assert.Single(account.Levels);
                Assert.Equal(new object[] { 2m, "EURUSD" }, new object[] { level.Comission, level.Instrument.Name });
                Assert.Single(account.OpenPositions);
                // The windows are told to drop the old account's data.
                Assert.Contains(bus.Published, m => m.Item2 is AccountChangedEvent);
            }
        }

        [Fact]
        public void MarketOrderIsSentAndTheOpenedPositionMapped()
        {
            Guid instrument = Guid.NewGuid(), positionId = Guid.NewGuid(), orderId = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, "{\"positionId\":\"" + positionId + "\",\"positionNumber\":42,\"positionFinancialInstrumentId\":\"" + instrument + "\",\"positionSwap\":1.5,\"timestamp\":5,"
                    + "\"orders\":[{\"orderId\":\"" + orderId + "\",\"executionRule\":1,\"orderState\":2,\"orderAskedLot\":0.1}]}");
                var position = Create(host).OpenMarketPosition(instrument, ExecutionRule.Sell, 0.1m, 1.2345, 3, null, null, "test", null, null).Result;

                var request = host.Requests.Single();
                Assert.Equal("/trade/open-position", request.Path);
                Assert.Contains("\"orderLot\":0.1,\"executionRule\":1,\"openPrice\":1.2345", request.Body);
                Assert.Contains("\"instrumentId\":\"" + instrument + "\"", request.Body);
                var order = Assert.Single(position.Orders);
                Assert.Equal(new object[] { positionId, 42, instrument, 1.5m, orderId, positionId, ExecutionRule.Sell, OrderState.Executed },
                    new object[] { position.Id, position.Number, position.UnregisterPartition, position.OverNight, order.Id, order.PositionId, order.ExecutionRule, order.State });
                Assert.Equal(5L.FreeDatabase(), position.Timestamp);
            }
        }

        [Fact]
        public void CloseManySendsTheFilterMapsEachResultAndCancelsItsTransaction()
        {
            Guid closed = Guid.NewGuid(), refused = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, "[{\"position\":{\"positionId\":\"" + closed + "\",\"orders\":[{}]},\"error\":0},{\"position\":{\"positionId\":\"" + refused + "\"},\"error\":10019}]");
                var task = Create(host).ClosePositions(new[] { closed, refused }, PositionCloseFilter.AllPositive | PositionCloseFilter.Pending, "all");
                var results = task.Result;
                host.Reply(200, "");
                task.FreeDatabase().Wait();

                Assert.Contains("\"positionsType\":3", host.Requests[0].Body);
                string transaction = Regex.Match(host.Requests[0].Body, "\"transactionId\":\"([^\"]+)\"").Groups[1].Value;
                Assert.Equal("/account/cancel-operation", host.Requests[1].Path);
                Assert.Contains(transaction, host.Requests[1].Body);
                Assert.Equal(closed, results[0].Position.Id);
                Assert.Equal(new object[] { null, refused, ServerErrorCode.NoMoney }, new object[] { results[1].Position, results[1].PositionId, results[1].Error });
            }
        }

        [Fact]
        public void CloseResultWithANullOrderEntryKeepsItsOtherOrders()
        {
            Guid closed = Guid.NewGuid(), orderId = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, "[{\"position\":{\"positionId\":\"" + closed + "\",\"orders\":[null,{\"orderId\":\"" + orderId + "\"}]},\"error\":0}]");
                var result = Assert.Single(Create(host).ClosePositions(new[] { closed }, PositionCloseFilter.AllPositive, "all").Result);
                Assert.Equal(orderId, Assert.Single(result.Position.Orders).Id);
            }
        }

        private static byte[] ReadExactly(NetworkStream stream, int count)
        {
            var data = new byte[count];
            for (int read = 0; read < count;)
                read += stream.Read(data, read, count - read);
            return data;
        }

        private static ClientMessage Receive(NetworkStream stream)
        {
            return Serializer<ClientMessage>.Deserialize(ReadExactly(stream, BitConverter.ToInt32(ReadExactly(stream, 4), 0)));
        }

        [Fact]
        public void SubscribingAndUnsubscribingInstrumentsGoOverTheQuotesSocket()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Guid eurUsd = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                var operations = Create(host, quotes: listener.LocalEndpoint.ToString());
                try
                {
                    // Init finds the end point through a pattern in the hidden string table, so the test
                    // connects the decorator's quotes socket itself and runs the rest of Init.
                    const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
                    object session = typeof(OperationsDecorator).GetField("quoteSubscriptions", flags).GetValue(operations);
                    object proxy = session.GetType().GetProperty("QuotesProxy").GetValue(session);
                    var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                    socket.Connect(listener.LocalEndpoint);
                    proxy.GetType().GetField("socket", flags).SetValue(proxy, socket);
                    proxy.GetType().GetMethod("StartReceiving", flags).Invoke(proxy, null);

                    using (var server = listener.AcceptTcpClient())
                    {
                        operations.Subscribe(new[] { eurUsd }).Wait();
                        Assert.Equal(new[] { eurUsd }, Receive(server.GetStream()).InstrumentId);
                        Assert.Equal(new[] { eurUsd }, operations.ActiveInstruments);

                        operations.Unsubscribe(new[] { eurUsd }).Wait();
                        Assert.Equal(Command.UnsubscribeAllInstruments, Receive(server.GetStream()).Command);
                        Assert.Empty(operations.ActiveInstruments);
                    }
                }
                finally
                {
                    operations.Dispose();
                    listener.Stop();
                }
            }
        }

        [Fact]
        public void AnEmptySelectionOverNoSubscriptionSendsNothing()
        {
            // The quotes proxy is not connected, so anything sent to it fails the call.
            using (var host = new LoopbackRestHost())
                Create(host).Subscribe(new Guid[0]).Wait();
        }

        [Fact]
        public void BuildingBarAndBarChangesAreReadPageByPage()
        {
            Guid instrument = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                var operations = Create(host);
                host.Reply(200, "[{\"InstrumentId\":\"" + instrument + "\",\"Bar\":{\"time\":\"01/02/2020 10:00:00\",\"barOpenPrice\":1.1,\"barClosePrice\":1.2,\"barHighPrice\":1.3,\"barLowPrice\":1.0,\"volume\":7}}]");
                var bar = operations.GetBuildingBar(instrument, new Period(PeriodType.Hour, 4), PriceType.Ask).Result;
                Assert.Equal("/bars-history/get-building-ask-bars", host.Requests[0].Path);
                Assert.Contains("\"timecount\":4,\"timeframe\":2", host.Requests[0].Body);
                Assert.Equal(new object[] { 1.1, 1.2, 1.3, 1.0, 7 }, new object[] { bar.Open, bar.Close, bar.High, bar.Low, bar.TickCount });

                host.Reply(200, "[{\"financialInstrumentId\":\"" + instrument + "\",\"timestamp\":9,\"timeframe\":1},{\"financialInstrumentId\":\"" + instrument + "\",\"timestamp\":10,\"timeframe\":3}]");
                host.Reply(200, "[]");
                var changes = operations.GetBarChanges(5, PriceType.Bid).Result;
                Assert.Equal(new[] { "/bars-history/get-bar-changes", "/bars-history/get-bar-changes" }, host.Requests.Skip(1).Select(r => r.Path));
                Assert.Contains("\"offset\":0", host.Requests[1].Body);
                Assert.Contains("\"offset\":2", host.Requests[2].Body);
                Assert.Equal(new[] { PeriodType.Minute, PeriodType.Day }, changes.Select(c => c.Period).ToArray());
            }
        }

        [Fact]
        public void ErrorReportLogsAreZippedAndSent()
        {
            Guid report = Guid.NewGuid();
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            string first = Path.Combine(dir, "client.log"), second = Path.Combine(dir, "trade.log");
            File.WriteAllText(first, "one");
            File.WriteAllText(second, "two");
            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, "");
                Create(host).SendFile(report, new[] { first, second }).Wait();

                var request = host.Requests.Single();
                Assert.Equal(new[] { "PUT", "/account/error-report" }, new[] { request.Method, request.Path });
                var sent = (ErrorReportZipDto)new DataContractJsonSerializer(typeof(ErrorReportZipDto)).ReadObject(new MemoryStream(Encoding.UTF8.GetBytes(request.Body)));
                Assert.Equal(report, sent.Id);
                using (var zip = Package.Open(new MemoryStream(sent.Zip)))
                {
                    Assert.Equal(new[] { "/client.log", "/trade.log" }, zip.GetParts().Select(p => p.Uri.ToString()).OrderBy(u => u));
                    using (var reader = new StreamReader(zip.GetPart(new Uri("/trade.log", UriKind.Relative)).GetStream()))
                        Assert.Equal("two", reader.ReadToEnd());
                }
            }
            Directory.Delete(dir, true);
        }
        [Fact]
        public void SoundAlertIsCreatedOnTheServerAndReadBack()
        {
            Guid account = Guid.NewGuid(), instrument = Guid.NewGuid(), signal = Guid.NewGuid();
            using (var host = new LoopbackRestHost())
            {
                host.Reply(200, "{\"__type\":\"SignalSoundDTO:#GarsaVik.DTO\",\"Id\":\"" + signal + "\",\"AccountID\":\"" + account + "\",\"InstrumentID\":\"" + instrument
                    + "\",\"ConditionType\":1,\"Price\":1.25,\"TypeOfSound\":3,\"MaximumRepetition\":3,\"Timeout\":30}");
                var alert = Create(host).AddSoundSignal(account, instrument, (SignalCondition)1, 1.25, SoundType.Loud, 30, 3).Result;

                var request = host.Requests.Single();
                Assert.Equal(new[] { "POST", "/account/login/signals" }, new[] { request.Method, request.Path });
                Assert.Contains("\"TypeOfSound\":3,\"MaximumRepetition\":3,\"Timeout\":30", request.Body);
                Assert.Equal(new object[] { signal, instrument, 1.25m, SoundType.Loud, 3, 30 }, new object[] { alert.Id, alert.InstrumentId, alert.Price, alert.Sound, alert.MaxRepeats, alert.Interval });
            }
        }

        [Fact]
        public void RatingFileCreationTimeIsRead()
        {
            string file = Path.GetTempFileName();
            var created = new DateTime(2021, 3, 4, 5, 6, 7, DateTimeKind.Utc);
            using (var stream = File.Create(file))
                ProtoBuf.Serializer.Serialize(stream, new InfoRac { CreationDate = created });
            Assert.Equal(created, ProtobufOperations.GetCurrentRatingCreationTime(file));
            File.Delete(file);
        }
    }
}
