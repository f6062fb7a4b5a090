using System;
using Common.Tools;
using GarsaVik.Common.Tools.Concurrent;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
{
	/// <summary>
	/// Конкретный подписчик на событие, осуществляющий обработку событий через очереди.
	/// </summary>
	/// <typeparam name="TEventData">Тип данных, передаваемых в обработчик</typeparam>
	[Serializable]
	internal sealed class QueuedSubscription<TEventData, TQueue> : QueuedSubscription<TEventData>
		where TQueue : class, IEventQueue<TEventData>, new()
	{
		/// <summary>
		/// Конструктор подписчика на событие, осуществляющий обработку событий через очереди.
		/// </summary>
		public QueuedSubscription()
			: base( new EventProcessing.Implementation.QueueFactories.SimpleQueueFactory<TEventData, TQueue>() )
		{
		} // ctor
	} // QueuedSubscription
} // GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
