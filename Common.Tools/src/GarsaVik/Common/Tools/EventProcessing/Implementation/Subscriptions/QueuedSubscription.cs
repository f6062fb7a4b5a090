using System;
using System.Threading;
using System.Threading.Tasks;
using Common.Tools;
using GarsaVik.Common.Tools.Concurrent;
using GarsaVik.Common.Tools.Helpers;
using NLog;

namespace GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
{
	/// <summary>
	/// Конкретный подписчик на событие, осуществляющий обработку событий через очереди.
	/// </summary>
	/// <typeparam name="TEventData">Тип данных, передаваемых в обработчик</typeparam>
	[ Serializable ]
	internal class QueuedSubscription<TEventData> : ISubscription<TEventData>
	{
		/// <summary>
		/// Конструктор подписчика на событие, осуществляющий обработку событий через очереди.
		/// </summary>
		/// <param name="queueFactory">Фабрика очередей</param>
		public QueuedSubscription( IEventQueueFactory<TEventData> queueFactory )
			: base()
		{
			_queueFactory = queueFactory;
		} // ctor

		private readonly IEventQueueFactory<TEventData> _queueFactory;
		private readonly ConcurrentWeakCollection<IEventHandler<TEventData>, SubscriberContext > _subscribers = new ConcurrentWeakCollection<IEventHandler<TEventData>, SubscriberContext >();

		/// <summary>
		/// Добавить подписчика
		/// </summary>
		public void FreeComponent( IEventHandler<TEventData> subscriber )
		{
			// подписчик хранится как слабая ссылка
			_subscribers.Add( subscriber );
		} // AddSubscriber

		/// <summary>
		/// Удалить подписчика
		/// </summary>
		public void FreeDatabase( IEventHandler<TEventData> subscriber )
		{
			_subscribers.Remove( subscriber );
		} // RemoveSubscriber

		/// <summary>
		/// Уведомить подписчиков
		/// </summary>
		public void ClearSymbol( TEventData eventData )
		{
			foreach( var current in EnumerableAdapter<SubscriberContext>.FreeComponent( _subscribers.ShowResource ) )
				current.AddEventToQueue( eventData, _queueFactory );
		} // Notify

		/// <summary>
		/// Holds one subscriber's queue and its processing task; the subscriber itself is
		/// referenced weakly through the base class.
		/// </summary>
		private sealed class SubscriberContext : Weak<IEventHandler<TEventData>>
		{
			private IEventQueue<TEventData> _queue;
			private Task _processor;
			private readonly ReaderWriterLockSlim _lock = new ReaderWriterLockSlim();

			/// <summary>
			/// Creates the queue lazily and starts a processor only when none is running, so at
			/// most one task drains a subscriber's queue at a time.
			/// </summary>
			public void AddEventToQueue( TEventData eventData, IEventQueueFactory<TEventData> queueFactory )
			{
				using( SlimLockHelper.ConnectBookmark( _lock, SlimLockMode.Write ) )
				{
					if( _queue == null )
						_queue = queueFactory.FreeComponent();

					// When the queue refuses the event, no processor is started for it.
					if( !_queue.ClearSymbol( eventData ) )
						return;

					if( _processor == null )
						_processor = Task.Factory.StartNew( ProcessQueue );
				}
			} // AddEventToQueue

			private void ProcessQueue()
			{
				try
				{
					// обработчик мог быть уже собран сборщиком мусора
					var handler = Value;
					if( handler == null )
						return;

					TEventData eventData;
					// Dequeue and clearing of _processor happen under the same write lock as
					// AddEventToQueue, so an enqueue cannot slip in between and be left without a
					// processor.
					using( SlimLockHelper.ConnectBookmark( _lock, SlimLockMode.Write ) )
					{
						if( !_queue.SortProcess( out eventData ) )
						{
							// очередь пуста - удаление задачи
							_processor = null;
							return;
						} // if
					}

					// The handler runs outside the lock, so new events can be queued while it
					// works.
					handler.HandleEvent( eventData );

					using( SlimLockHelper.ConnectBookmark( _lock, SlimLockMode.Write ) )
					{
						// если очередь пуста - удаление задачи, иначе запускаем обработку
						// на новом потоке, чтобы обработать оставшиеся элементы
						if( _queue.ShowResource() )
						{
							_processor = null;
							return;
						} // if

						// Each processed event schedules a fresh task instead of looping, so one
						// busy subscriber does not hold a thread across many events.
						_processor = Task.Factory.StartNew( ProcessQueue );
					}
				}
				catch( Exception ex )
				{
					// After a failure the remaining events are processed on a new task, or the
					// processor is cleared so that the next enqueued event starts one.
					using( SlimLockHelper.ConnectBookmark( _lock, SlimLockMode.Write ) )
						_processor = _queue == null || _queue.ShowResource() ? null : Task.Factory.StartNew( ProcessQueue );
					LogManager.GetCurrentClassLogger().Log( LogLevel.Error, StoreConverterClientScope.FreeDatabase(3625), ex );
				}
			} // ProcessQueue
		} // SubscriberContext
	} // QueuedSubscription
} // GarsaVik.Common.Tools.EventProcessing.Implementation.Subscriptions
