using System;
using System.Collections.Generic;
using GarsaVik.Common.Infrastructure.Interfaces.History;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;

namespace Common.Tools
{
    /// <summary>
    /// T has the same constraint as in IBarBuilderManager, so the two contracts can share one
    /// bar type.
    /// </summary>
    public interface IBarBuilder<T> where T : IBuildingBar, new()
    {
        /// <summary>
        /// This overload feeds a single tick.
        /// </summary>
        void ConnectBookmark(ITickInfo p0);

        /// <summary>
        /// This overload feeds a batch of ticks.
        /// </summary>
        void ConnectBookmark(IEnumerable<ITickInfo> p0);

        /// <summary>
        /// The DateTime has no stated kind, so callers and implementers must agree on local or UTC
        /// time.
        /// </summary>
        void ShowPane(DateTime p0);

        void AddBarKey(BarKey p0);

        /// <summary>
        /// This overload differs only by supplying an existing bar of type T.
        /// </summary>
        void AddBarKey(BarKey p0, T bar);

        void RemoveBarKey(BarKey p0);

        /// <summary>
        /// Returns the interface type, not T, so callers must cast to reach T members.
        /// </summary>
        IBuildingBar GetBar(BarKey p0);

        /// <summary>
        /// Both events carry BarEventArgs of T, so they match the event shape of
        /// IBarBuilderManager.
        /// </summary>
        event EventHandler<BarEventArgs<T>> BarUpdated;

        event EventHandler<BarEventArgs<T>> BarClosed;
    }
}
