/*
 * Gives derived types a once-only cleanup path: the public Dispose calls Dispose(true), which runs
 * the subclass's TestVector and then marks the instance disposed.
 */
using System;

namespace Common.Tools
{
  /// <summary>
  /// 提供可释放资源的基类。
  /// </summary>
  public abstract class DisposableResourceBase:MarshalByRefObject, IDisposable
    {
        protected DisposableResourceBase()
        {

        }

        private bool disposed;

        protected bool Disposed
        {
            get { return disposed; }
            private set { disposed = value; }
        }

        public void Dispose()
        {
            Dispose(true);
            MethodStreamClientScope.FreeDatabase(this);
        }

        private void Dispose(bool disposing)
        {
            // A repeated Dispose returns here, so TestVector runs at most once per instance.
            if (Disposed) return;
            if (disposing)
            {
                TestVector();
            }
            Disposed = true;
        }

        //您的清理逻辑
        protected abstract void TestVector();

    }
}
