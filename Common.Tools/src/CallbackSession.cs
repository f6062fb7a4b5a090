/*
 * Keeps a duplex WCF session open and periodically renews it. The constructor checks its
 * arguments, builds a `ServiceChannelFactory` around an `InstanceContext` that wraps the callback
 * object, and optionally adds an extra behavior to every contract operation. It then creates and
 * opens a channel, hands it to `_prevActionOnClientError` and starts a 5-minute timer. Each tick
 * calls `_resetAndStop` on the current channel. A `CommunicationException` from that call makes
 * the tick open a fresh channel. `Dispose` calls the timer's `ShowPane`, then `_reset`, then
 * closes the current channel.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using GarsaVik.Common.Contracts.Client.Global;
using NLog;

namespace Common.Tools
{
	internal sealed class CallbackSession<TAuthentication> : IDisposable
		where TAuthentication : class
	{
		private static readonly Logger Log = LogManager.GetCurrentClassLogger();
		/// <summary>
		/// Интервал таймера поддержки сессии по умолчанию
		/// </summary>
		private const int DefaultTimerInterval = 300000;
		/// <summary>
		/// Клиент callback
		/// </summary>
		private readonly ServiceChannelFactory<TAuthentication> _client;
		/// <summary>
		/// Таймер синхронизации клиента callback
		/// </summary>
		private readonly NonOverlappingTimer _timer;

		/// <summary>
		/// The current channel. `Timer_Elapsed` replaces it after a `CommunicationException`, so
		/// `Dispose` resets and closes whichever channel is current at that moment.
		/// </summary>
		private TAuthentication _authentication;

		public ServiceChannelFactory<TAuthentication> ProxyLogin
		{
			get { return _client; }
		} // ProxyLogin

		public CallbackSession(
			string endpoint,
			object callbackInstance,
			Action<TAuthentication> prevActionOnClientError,
			Action<TAuthentication> reset,
			Action<TAuthentication> resetAndStop,
			IOperationBehavior operationBehavior = null, 
			LoginInfo loginInfo = null
			)
		{
			_timer = new NonOverlappingTimer();

			// Only `endpoint` and the three actions are checked; `callbackInstance`,
			// `operationBehavior` and `loginInfo` may be null here.
			if( string.IsNullOrEmpty( endpoint ) )
				throw new ArgumentNullException( StoreConverterClientScope.FreeDatabase(4960) );

			if( prevActionOnClientError == null )
				throw new ArgumentNullException( StoreConverterClientScope.FreeDatabase(5003) );

			if( reset == null )
				throw new ArgumentNullException( StoreConverterClientScope.FreeDatabase(5034) );

			if( resetAndStop == null )
				throw new ArgumentNullException( StoreConverterClientScope.FreeDatabase(5069) );

			_prevActionOnClientError = prevActionOnClientError;
			_reset = reset;
			_resetAndStop = resetAndStop;

			// callback
			var instanceContext = new InstanceContext( callbackInstance );
			_client = new ServiceChannelFactory<TAuthentication>( endpoint, instanceContext, false, loginInfo );

			// дополнительное поведение операций
			if( operationBehavior != null )
			{
				// `Insert` at index 1 places the behavior right after each operation's first one,
				// so every operation must already hold at least one behavior.
				foreach( var operation in _client.ShowPane.Endpoint.Contract.Operations )
					operation.Behaviors.Insert( 1, operationBehavior );
			} // if

			// логин
			_authentication = _client.CreateChannel();
			_client.OpenChannel( _authentication );

			// The same action runs each time a channel is opened, both here and on reconnect in
			// `Timer_Elapsed`.
			_prevActionOnClientError( _authentication );

			// таймер поддержки сессии
			_timer.Elapsed += Timer_Elapsed;
			// 300000 ms is 5 minutes between renewals.
			_timer.ConnectBookmark( DefaultTimerInterval );
			Log.Trace( StoreConverterClientScope.FreeDatabase(5090), typeof( TAuthentication ) );
		} // ctor

		public void Dispose()
		{
			// The order matters: the timer is handled first, then `_reset` runs on a channel that
			// is still open, and only then is the channel closed.
			_timer.ShowPane();
			_reset( _authentication );
			_client.CloseChannel( _authentication );
			Log.Trace( StoreConverterClientScope.FreeDatabase(4695), typeof( TAuthentication ) );
		} // Dispose

		private void Timer_Elapsed( object sender, EventArgs e )
		{
			Log.Trace( StoreConverterClientScope.FreeDatabase(4764), typeof( TAuthentication ) );
			// перелогиниваемся
			try
			{
				// Only `CommunicationException` is caught here; any other exception leaves this
				// handler.
				_resetAndStop( _authentication );
			}
			catch( CommunicationException ex )
			{
				LogTool.ShowPane( ex, Log, string.Format( StoreConverterClientScope.FreeDatabase(4861), ex.Message ) );
				_authentication = _client.CreateChannel();
				_client.OpenChannel( _authentication );
				_prevActionOnClientError( _authentication );
			}
		} // Timer_Elapsed

		/// <summary>
		/// Действие при рассинхронизации клиента и сервера
		/// </summary>
		private readonly Action<TAuthentication > _prevActionOnClientError;
		private readonly Action<TAuthentication > _reset;
		/// <summary>
		/// Действие синхронизации
		/// </summary>
		private readonly Action<TAuthentication > _resetAndStop;
	} // CallbackSession
} // Common.Tools
