using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Model;
using Xunit;

namespace Tests.TradeModel
{
    public class ContinuationsTokensRateTests
    {
        [Fact]
        public void SuccessAndFailureContinuations()
        {
            var ran = 0;
            Assert.True(TaskContinuations.FreeDatabase(Task.FromResult(1), t => ran += t.Result).IsCompleted);
            Assert.Equal(1, ran);

            var failed = TaskContinuations.ShowResource(new Action(() => { throw new InvalidOperationException(); }));
            Assert.True(failed.IsFaulted);
            TaskContinuations.FreeDatabase(failed, t => ran = 100);
            TaskContinuations.ClearSymbol(failed, t => ran += 10);
            Assert.Equal(11, ran);

            var canceled = new TaskCompletionSource<int>();
            canceled.SetCanceled();
            TaskContinuations.FreeDatabase(canceled.Task, t => ran = 100);
            Assert.Equal(11, ran);

            var source = new TaskCompletionSource<int>();
            var later = TaskContinuations.FreeDatabase(source.Task, t => ran = t.Result);
            source.SetResult(42);
            Assert.True(later.Wait(10000));
            Assert.Equal(42, ran);
        }

        private sealed class Stamped : DomainServiceFunctionType
        {
            public byte[] Timestamp { get; set; }
        }

        [Fact]
        public void TimestampTokensAreBigEndianAndOrdered()
        {
            var token = TimestampTokens.FreeDatabase(258L);
            Assert.Equal(new byte[] { 0, 0, 0, 0, 0, 0, 1, 2 }, token);
            Assert.Equal(258L, TimestampTokens.FreeDatabase(token));
            Assert.Null(TimestampTokens.FreeDatabase(TimestampTokens.FreeDatabase((long?)null)));
            Assert.True(TimestampTokens.FreeComponent(TimestampTokens.FreeDatabase(300L), token) > 0);
            Assert.True(TimestampTokens.FreeComponent(null, token) < 0);

            var items = new[] { 5L, 700L, 9L }.Select(v => new Stamped { Timestamp = TimestampTokens.FreeDatabase(v) });
            Assert.Equal(700L, TimestampTokens.FreeDatabase(TimestampTokens.ClearSymbol(items)));
            Assert.Null(TimestampTokens.ClearSymbol(new Stamped[0]));
        }

        [Fact]
        public void RequestRateAllowsTwoThirdsOfTheLimit()
        {
            var counter = new RequestRateCounter();
            Assert.All(Enumerable.Range(0, 6), i => Assert.True(counter.RegisterRequest(true, 10, 1)));
            Assert.False(counter.RegisterRequest(true, 10, 1));
            Assert.False(counter.RegisterRequest(false, 100, 10));

            // after the 30 s window the count is halved; after 30 s idle it starts again
            counter.LastResetTime = DateTime.UtcNow.AddSeconds(-31);
            Assert.True(counter.RegisterRequest(false, 100, 10));
            Assert.Equal(5, counter.CountRequests);
            counter.LastRequestTime = DateTime.UtcNow.AddSeconds(-31);
            Assert.True(counter.RegisterRequest(true, 2, 2));
            Assert.Equal(1, counter.CountRequests);
        }
    }
}
