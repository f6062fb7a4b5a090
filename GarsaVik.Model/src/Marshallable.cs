namespace GarsaVik.Model
{
    using System;
    using System.Runtime.Remoting;
    using System.Runtime.Remoting.Lifetime;
    using System.Security;
    using System.Threading;

    using GarsaVik.Model.Metadata;

    /// <summary>
    /// Basic class with possibility to have a class instance cross remoting boundaries while
    /// also having control over the lifetime of the object
    /// </summary>
    public abstract class Marshallable : MarshalByRefObject, IDisposable
    {
        /// <summary>
        /// indicates whether object is disposed or not
        /// </summary>
        private bool _disposed;

        /// <summary>
        /// timer used to disconnect the instance after the lease time has passed
        /// </summary>
        private Timer _disposeTimer;

        /// <summary>
        /// Initializes a new instance of the <see cref="Marshallable"/> class.
        /// </summary>
        protected Marshallable() { }

        /// <inheritdoc/>
        [Intellisense(false)]
        [SecurityCritical]
        public override object InitializeLifetimeService()
        {
            // A null lease means the remoting lease manager never expires this object, so it stays
            // reachable until Disconnect runs.
            return null;
        }

        /// <inheritdoc />
        [Intellisense(false)]
        [SecurityCritical]
        public override ObjRef CreateObjRef(Type requestedType)
        {
            return base.CreateObjRef(requestedType);
        }

        /// <inheritdoc/>
        [Intellisense(false)]
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finaliser to make sure we get Disposed call, and correctly handle cleanup
        /// </summary>
        ~Marshallable()
        {
            // The finalizer path runs neither OnDispose nor the delayed disconnect. It only marks
            // the instance disposed.
            Dispose(false);
        }

        /// <summary>
        /// Disposes the specified disposing.
        /// </summary>
        /// <param name="disposing">if set to <c>true</c> [disposing].</param>
        [SecuritySafeCritical]
        private void Dispose(bool disposing)
        {
            // Repeat calls do nothing, so OnDispose runs at most once and only one timer is ever
            // created.
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                OnDispose();
                // The disconnect fires once, one LeaseTime after disposal, because the zero period
                // stops repeats. The field keeps the timer referenced until then.
                _disposeTimer = new Timer(state =>
                    {
                        Disconnect();
                        _disposeTimer.Dispose();
                    }, null, LifetimeServices.LeaseTime, TimeSpan.Zero);
            }
            // This is set after OnDispose, so if OnDispose throws, the flag stays false and a
            // later Dispose tries again.
            _disposed = true;
        }

        /// <summary>
        /// Disconnects this instance if not Transparent Proxy
        /// </summary>
        [SecuritySafeCritical]
        private void Disconnect()
        {
            // Remoting, but calling Dispose from one domain to another, so remove object proxy
            if (!RemotingServices.IsTransparentProxy(this))
            {
                // RemotingServices.Disconnect applies to the real object, not to a proxy for it.
                RemotingServices.Disconnect(this);
            }
        }

        /// <summary>
        /// Called from the overloaded Dispose method for derivatives to handle cleanup when explicitly called.
        /// </summary>
        protected virtual void OnDispose() { }
    }
}
