/*
 * Wraps a ReaderWriterLockSlim in a disposable object. ConnectBookmark takes a helper from a
 * shared queue, or builds one, and enters the lock in the chosen mode; Dispose exits the lock and
 * puts the helper back in the queue for reuse. The time span given to ConnectBookmark is stored
 * per helper and used by AcquireLock as the wait limit. Every 25th Dispose trims the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Tools.Helpers;

namespace Common.Tools
{
    /// <summary>
    /// 简单的锁包装。
    /// </summary>
    public sealed class SlimLockHelper : IDisposable
    {
        /// <summary>
        /// 缓存队列保留的对象数量上限及清理的频率。
        /// </summary>
        private const int GC_MOD = 25;

        /// <summary>
        /// 对象缓存期限。
        /// </summary>
        private static readonly TimeSpan _cacheTimeSpan = new TimeSpan(0, 1, 0);

        /// <summary>
        /// 内存中保存的过期的缓存的队列。
        /// </summary>
        private static readonly ConcurrentQueue<SlimLockHelper> cacheQueue = new ConcurrentQueue<SlimLockHelper>();

        /// <summary>
        /// 释放的次数。
        /// </summary>
        private static int messageToken;

        /// <summary>
        /// 从缓存中获取或构造新的锁辅助对象。
        /// </summary>
        /// <param name="source">要操作的锁的实例。</param>
        /// <param name="cacheTimeSpan">缓存该对象的时间。</param>
        /// <returns>锁对象的辅助工具。</returns>
        public static SlimLockHelper ConnectBookmark(ReaderWriterLockSlim source, TimeSpan cacheTimeSpan, SlimLockMode mode = SlimLockMode.Read)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // A reused helper carries no state from its last owner, because all three fields are
            // overwritten before the lock is entered.
            if (!cacheQueue.TryDequeue(out SlimLockHelper helper))
            {
                helper = new SlimLockHelper();
            }
            helper.source = source;
            helper.mode = mode;
            helper.lifeTime = cacheTimeSpan;
            // If entering fails, the exception from AcquireLock means this helper never goes back
            // into the queue.
            helper.AcquireLock();

            return helper;
        }

        /// <summary>
        /// 从缓存中获取或构造新的锁辅助对象。
        /// </summary>
        /// <param name="source">要操作的锁的实例。</param>
        /// <returns>锁对象的辅助工具。</returns>
        public static SlimLockHelper ConnectBookmark(ReaderWriterLockSlim source, SlimLockMode mode = SlimLockMode.Read)
        {
            // The default span is one minute, used as the wait limit for entering the lock.
            return ConnectBookmark(source, _cacheTimeSpan, mode);
        }

        private SlimLockHelper() { }

        private ReaderWriterLockSlim source;

        private SlimLockMode mode;

        private TimeSpan lifeTime;

        /// <summary>
        /// 释放锁。
        /// </summary>
        private void ReleaseLock() {
            // The mode must be the one used in AcquireLock, so that each exit call pairs with the
            // matching enter call on the same lock.
            switch (mode) {
                case SlimLockMode.Read:
                    source.ExitReadLock();
                    break;
                case SlimLockMode.UpgradeableRead:
                    source.ExitUpgradeableReadLock();
                    break;
                case SlimLockMode.Write:
                    source.ExitWriteLock();
                    break;
                default:
                    throw new InvalidOperationException("未知的SlimLockMode(锁类型）。");
            }
        }


        /// <summary>
        /// 获得锁并缓存。
        /// </summary>
        private void AcquireLock()
        {
            bool acquired;
            switch (mode)
            {
                case SlimLockMode.Read:
                    // TryEnter waits at most lifeTime and returns false on timeout instead of
                    // throwing.
                    acquired = source.TryEnterReadLock(lifeTime);
                    break;
                case SlimLockMode.UpgradeableRead:
                    acquired = source.TryEnterUpgradeableReadLock(lifeTime);
                    break;
                case SlimLockMode.Write:
                    acquired = source.TryEnterWriteLock(lifeTime);
                    break;
                default:
                    throw new InvalidOperationException("未知的SlimLockMode(锁类型）。");
            }

            if (!acquired)
            {
                throw DomainQueueClientScope.FreeDatabase(CommonErrorCode.TO_HELPER_LOCK_FAILED, new object[] { "ReaderWriterLockSlim" });
            }
        }

        /// <summary>
        /// After Dispose, the instance may be handed to another caller, so the holder must not use
        /// or dispose it again.
        /// </summary>
        public void Dispose() {
            ReleaseLock();
            // persist and save current help to cache queue.
            cacheQueue.Enqueue(this);
            int cc = Interlocked.Increment(ref messageToken);
            // Example: when the counter reaches 50 and 30 helpers are queued, five are dequeued
            // and dropped, leaving 25.
            if (messageToken % GC_MOD == 0) {
                while (cacheQueue.Count > GC_MOD) {
                    cacheQueue.TryDequeue(out _);
                }
            }
        }
    }
}
