using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarsaVik.Model.Client.Development.Threading;
using Xunit;

namespace Tests.GarsaVikModel
{
    public class ActionPoolTests
    {
        [Fact]
        public void QueuePoolRunsActionsInTheOrderQueued()
        {
            var pool = new QueueActionPool();
            var done = new List<int>();
            var all = new CountdownEvent(200);
            for (var i = 0; i < 200; i++)
            {
                var n = i;
                Assert.True(pool.Queue(() => { done.Add(n); all.Signal(); }));
            }

            Assert.True(all.Wait(10000));
            Assert.Equal(Enumerable.Range(0, 200), done);
        }

        [Fact]
        public void SyncPoolRunsEachActionAtOnce()
        {
            var pool = new SyncActionPool();
            var done = new List<int>();

            pool.Queue(() => done.Add(1));
            done.Add(2);
            pool.Queue(() => done.Add(3));

            Assert.Equal(new[] { 1, 2, 3 }, done);
        }

        [Fact]
        public void SinglePoolTurnsActionsAwayWhileOneRuns()
        {
            var pool = new SingleActionPool();
            var release = new ManualResetEventSlim();
            var finished = new ManualResetEventSlim();

            Assert.True(pool.Queue(() => { release.Wait(); finished.Set(); }));
            Assert.False(pool.Queue(() => { }));
            release.Set();
            Assert.True(finished.Wait(10000));
            var ran = new ManualResetEventSlim();
            // the flag is cleared just after the action, so it may take a moment to free up
            for (var i = 0; i < 100 && !pool.Queue(ran.Set); i++)
                Thread.Sleep(20);

            Assert.True(ran.Wait(10000));
        }
    }
}
