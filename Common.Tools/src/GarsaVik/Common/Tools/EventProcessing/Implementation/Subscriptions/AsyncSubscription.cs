using System;
using System.Threading.Tasks;
using Common.Tools;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
{
	/// <summary>
	/// Конкретный подписчик на событие, осуществляющий асинхронную передачу данных.
	/// </summary>
	/// <typeparam name="TEventData">Тип данных, передаваемых в обработчик</typeparam>
	[ Serializable ]
	internal sealed class AsyncSubscription<TEventData> : AbstractSubscription<TEventData>
	{
		/// <summary>
		/// Конструктор подписчика на событие, осуществляющий асинхронную передачу данных.
		/// </summary>
		public AsyncSubscription()
			: base()
		{
		} // ctor

		#region Overrides of AbstractSubscription<TEventData>

		/// <summary>
		/// Уведомить подписчиков
		/// </summary>
		/// <param name="eventData">Данные для обработки</param>
		public override void ClearSymbol(TEventData eventData)
		{
			// Each subscriber gets its own task and Notify returns without waiting, so handler
			// exceptions surface only on the unobserved tasks and handlers may run concurrently
			// and in any order.
			foreach (IEventHandler<TEventData> subscriber in Subscribers)
				Task.Factory.StartNew(()=>subscriber.HandleEvent(eventData));
		} // Notify

		#endregion
	} // AsyncSubscription
} // GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
