using System;
using System.Linq;
using System.Threading.Tasks;
using Common.Tools;
using NLog;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
{
	/// <summary>
	/// Конкретный подписчик на событие, осуществляющий синхронную передачу данных.
	/// </summary>
	/// <typeparam name="TEventData">Тип данных, передаваемых в обработчик</typeparam>
	[ Serializable ]
	internal sealed class SyncSubscription<TEventData> : AbstractSubscription<TEventData>
	{
		/// <summary>
		/// Конструктор подписчика на событие, осуществляющий синхронную передачу данных.
		/// </summary>
		public SyncSubscription()
			: base()
		{
		} // ctor

		#region Overrides of AbstractSubscription<TEventData>

		/// <summary>
		/// Уведомить подписчиков
		/// </summary>
		public override void ClearSymbol(TEventData eventData)
		{
			// ToArray forces every task to start before any wait, so handlers run in parallel.
			var tasks = Subscribers.Select( subscriber => Task.Run( ()=>subscriber.HandleEvent( eventData ) ) ).ToArray();

			// Waiting one by one rethrows the first faulted task's exception wrapped in an
			// AggregateException, before WaitAll is reached.
			foreach( var task in tasks )
				task.Wait();

			Task.WaitAll( tasks );
		} // Notify

		#endregion
	} // SyncSubscription
} // GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
