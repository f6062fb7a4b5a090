using System.Reflection;
using System.Threading;
using GarsaVik.Common.Tools.Concurrent;
using Xunit;

namespace Tests.CommonTools
{
    public class ConcurrentWeakCollectionTests
    {
        [Fact]
        public void ClearBetweenAnAddsIndexAndItsInsertLeavesNoKeyToReuse()
        {
            for (int round = 0; round < 5; round++)
            {
                var collection = new ConcurrentWeakCollection<object, Weak<object>>();
                var syncRoot = (ReaderWriterLockSlim)typeof(ConcurrentWeakCollection<object, Weak<object>>)
                    .GetField("_syncRoot", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(collection);
                var first = new object();
                var second = new object();

                // Clear waits for the lock first, then an add waits behind it.
                syncRoot.EnterWriteLock();
                var clear = new Thread(collection.Clear);
                clear.Start();
                SpinWait.SpinUntil(() => syncRoot.WaitingWriteCount == 1);
                var add = new Thread(() => collection.Add(first));
                add.Start();
                SpinWait.SpinUntil(() => syncRoot.WaitingWriteCount == 2);
                syncRoot.ExitWriteLock();
                clear.Join();
                add.Join();

                // The lock may go to either waiter first; when the clear runs first, a key taken
                // before it would be taken again here, and the add would throw.
                collection.Add(second);
                Assert.True(collection.Contains(second));
            }
        }
    }
}
