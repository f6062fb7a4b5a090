/*
 * Turns incoming server notification objects into client events and passes each one to the
 * operations object's PublishNotification. The public entry point tests the notification against
 * each known notification type in turn. It either handles the match inline or hands it to a
 * private helper. An input that matches no type, including null, publishes nothing. Each event is
 * written to the Trace log before it is published. Only balance notifications make a further call:
 * they fetch the current balance and block until it arrives. They do this under a lock that
 * belongs to the instance, so concurrent balance notifications run one at a time.
 */
using System;
using GarsaVik.DTO;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Client.Infrastructure;
using Model;
using Model.Client;
using NLog;

namespace Client.Infrastructure
{
	internal sealed class ServerNotificationPublisher
	{
		#region Constants

		private const string NotificationFormat = @"New notofication ""{0}""";

		#endregion

		#region Fields

		/// <summary>
		/// Supplies the AccountId that is stamped onto every position event.
		/// </summary>
		private readonly TradeConnectionKeeper connectionKeeper;
		private readonly OperationsDecorator operations;
		private readonly Logger logger;
		/// <summary>
		/// Private lock object that serializes the blocking balance fetch and publish.
		/// </summary>
		private readonly object balanceLock;

		#endregion
		
		#region Constructors

		public ServerNotificationPublisher(TradeConnectionKeeper connectionKeeper, OperationsDecorator operations)
		{
			this.connectionKeeper = connectionKeeper;
			this.operations = operations;
			this.logger = LogManager.GetCurrentClassLogger();
			balanceLock = new object();
		}

		#endregion
		#region Methods

		#region Public Methods and Operators

		/// <summary>
		/// The type checks use "as" casts, so a null notification fails every check and publishes
		/// nothing.
		/// </summary>
		public void SplitAddin(NotificationBaseDTO notification)
		{
			var swapNotification = notification as NotificationSwapDTO;
			if (swapNotification != null)
			{
				this.PublishSwapUpdated();
				return;
			}

			var accountNotification = notification as NotificationAccountDTO;
			if (accountNotification != null)
			{
				this.PublishAccountChanged(accountNotification.Type);
				return;
			}

			var positionsNotification = notification as NotificationPositionsDTO;
			if (positionsNotification != null)
			{
				this.PublishPositionChanged(positionsNotification);
				return;
			}

			var updateNotification = notification as NotificationUpdateDTO;
			if (updateNotification != null)
			{
				// The conversion matches enum values by name through Enum.Parse, so an update kind
				// with no same-named client value throws out of this method before anything is
				// logged.
				var updateType = updateNotification.Type.SplitAddin();
				this.logger.Trace(string.Format(@"New nofification ""{0}""", string.Format(@"Update: {0}", updateType)));
				this.operations.PublishNotification(new UpdateNotificationEvent(updateType));
				return;
			}

			var balanceNotification = notification as NotificationBalanceDTO;
			if (balanceNotification != null)
			{
				this.PublishBalanceChanged(balanceNotification);
				return;
			}

			var tradeConditionsNotification = notification as NotificationTradeConditionsDTO;
			if (tradeConditionsNotification != null)
			{
				this.logger.Trace(string.Format(@"New nofification ""{0}""", @"TradeConditions changed"));
				// The first flag is true only for ModificationType.All and the second only for
				// InstrumentsActivationStatusChanged, so any other kind publishes an event with
				// both flags false.
				this.operations.PublishNotification(new TradeConditionChangedEvent(tradeConditionsNotification.Type == NotificationTradeConditionsDTO.ModificationType.All, tradeConditionsNotification.Type == NotificationTradeConditionsDTO.ModificationType.InstrumentsActivationStatusChanged));
			}

			var barsNotification = notification as NotificationBarsDTO;
			if (barsNotification != null)
			{
				var barsUpdateNotification = new BarsUpdatedEvent();
				this.logger.Trace(string.Format(@"New nofification ""{0}""", "BARS updated"));
				this.operations.PublishNotification(barsUpdateNotification);
			}
		}

		#endregion
		#region Methods

		private void PublishPositionChanged(NotificationPositionsDTO notification)
		{
			// ToModel throws InvalidCastException for any kind outside its five mapped cases, so
			// an unknown kind publishes nothing.
			var type = notification.Type.ToModel();
			var timestamp = notification.Timestamp.FreeDatabase();
			var note = new ServerPositionChangedEvent(this.connectionKeeper.AccountId, notification.PositionId, timestamp, type);
			this.logger.Trace(@"New nofification ""Position positionId={0}, modificationType={1}""", note.PositionId, note.Type);
			this.operations.PublishNotification(note);
		}

		private void PublishBalanceChanged(NotificationBalanceDTO notification)
		{
			// A None modification returns early, with no balance fetch, no log line and no event.
			if (notification.ModificationType == BalanceModificationType.None)
			{
				return;
			}

			// Holding the lock across the fetch keeps balance events in fetch order when
			// notifications arrive on several threads.
			lock (this.balanceLock)
			{
				try
				{
					// дождемся выполнения
					// этот метод будет асинхронно таск запускабь и ретурды мне городить какие-то, что пережрется
					// стээк наверно. а я только с него и хаваю
					// так что ставим взаит
					var balance = this.operations.GetBalance().Result;
					this.logger.Trace(@"New nofification ""Balance {0}""", balance);
					this.operations.PublishNotification(new BalanceChangedEvent(balance));
				}
				catch (Exception exception)
				{
					// Any failure in the fetch or the publish is logged and swallowed, so the
					// caller never sees it and no balance event goes out. A fault reached through
					// Result arrives wrapped in an AggregateException.
					this.logger.Error(exception);
				}
			}
		}

		private void PublishAccountChanged(NotificationAccountDTO.ModificationType modificationType)
		{
			this.logger.Trace(string.Format(@"New nofification ""{0}""", @"Account details changed"));
			// ToModel maps the account kind by name, not by number.
			var @event = new AccountChangedEvent(modificationType.ToModel());
			this.operations.PublishNotification(@event);
		}

		private void PublishSwapUpdated()
		{
			this.logger.Trace(string.Format(@"New nofification ""{0}""", "Swap file updated"));
			var fileUpdateNotification = new SwapFileUpdatedEvent();
			this.operations.PublishNotification(fileUpdateNotification);
		}

		#endregion
		#endregion
	}
}
