using GarsaVik.Common.Contracts.Client.TickService.DTO;
using System;
using System.ComponentModel.Composition;
using System.Windows.Forms;

namespace Common.Tools
{
    public interface IUniqueEventQueueFactoryProvider
    {
        /// <summary>
        /// Has the same IEquatable constraint as IUniqueQueuedSubscriptionFactory, so one type argument can
        /// flow through both.
        /// </summary>
        IEventQueueFactory<T> FreeComponent<T>() where T : IEquatable<T>;
    }
}
