using GarsaVik.Common.Infrastructure.Interfaces.History;
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Common.Tools
{
    /// <summary>
    /// T must be an IBuildingBar with a public parameterless constructor, so implementations can
    /// create bars themselves. The interface is IDisposable, so the owner must dispose it, and it
    /// also consumes whole tick sequences through IEventHandler.
    /// </summary>
    public interface IBarBuilderManager<T> : IDisposable, IEventHandler<IEnumerable<ITickInfo>> where T : IBuildingBar, new()
    {
        /// <summary>
        /// This overload feeds a single tick.
        /// </summary>
        void ProcessTicks(ITickInfo p0);

        /// <summary>
        /// This overload feeds a batch of ticks; an empty sequence supplies no ticks.
        /// </summary>
        void ProcessTicks(IEnumerable<ITickInfo> p0);

        /// <summary>
        /// The Guid selects the item, and the BarKey carries the bar period, start and count.
        /// </summary>
        void SubscribeBars(BarKey p0, Guid previousOutput);

        /// <summary>
        /// This overload differs only by accepting an existing bar of type T.
        /// </summary>
        void SubscribeBars(BarKey p0, Guid previousOutput, T bar);

        void UnsubscribeBars(BarKey p0, Guid previousOutput);

        /// <summary>
        /// Note that the Guid comes first here, the reverse of the order in SubscribeBars.
        /// </summary>
        IBuildingBar GetBar(Guid p0, BarKey previousOutput);
        
        /// <summary>
        /// Both events carry the bar type T, so a handler sees the concrete bar type and not only
        /// IBuildingBar.
        /// </summary>
        event EventHandler<BarEventArgs<T>> BarClosed;

        event EventHandler<BarEventArgs<T>> BarUpdated;
    }
}
