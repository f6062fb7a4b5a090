using System;
using Common.Tools;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
{
	/// <summary>
	/// Конкретный подписчик на событие, осуществляющий простую обработку событий.
	/// </summary>
	/// <typeparam name="TEventData">Тип данных, передаваемых в обработчик</typeparam>
	[Serializable]
	internal sealed class SimpleSubscription<TEventData> : AbstractSubscription<TEventData>
	{
		/// <summary>
		/// Конструктор подписчика на событие, осуществляющий простую обработку событий.
		/// </summary>
		public SimpleSubscription()
			: base()
		{
		} // ctor

		#region Overrides of AbstractSubscription<TEventData>

		/// <summary>
		/// Уведомить подписчиков
		/// </summary>
		public override void ClearSymbol(TEventData eventData)
		{
			// Handlers run one after another on the caller's thread; the first exception stops the
			// rest and reaches the caller.
			foreach( IEventHandler<TEventData> subscriber in Subscribers )
				subscriber.HandleEvent( eventData );
		} // Notify

		#endregion
	} // SimpleSubscription
} // GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
