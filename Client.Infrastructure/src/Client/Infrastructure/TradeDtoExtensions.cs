/*
 * Extension methods that convert trade-server output objects into client model objects, and client
 * close filters into the server's input enum. A position is built with its null orders dropped,
 * and each remaining order goes through ToPositionOrder with the position's id.
 * ToClosePositionResult uses that conversion only when there is at least one non-null order. Enum
 * conversions come in three forms: explicit switches, Enum.Parse by name, and direct casts that
 * rely on the two enums sharing numeric values. ShowResource joins a trade-conditions object to
 * its instrument taken from a supplied list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Trade;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;
using Model;
using Model.Client;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;

namespace Client.Infrastructure
{
	internal static class TradeDtoExtensions
	{
		#region Methods

		#region Public Methods and Operators

		public static ClientPosition FreeDatabase(this PositionOutputDTO position)
		{
			// The eighth argument is the position's non-null orders, each converted with the position's id
			// so every order links back to its owner. Swap comes from the DTO, while the following
			// value is always passed as zero.
			var aspectContextFunctionType = new ClientPosition(
				position.PositionId,
				position.PositionNumber,
				position.AccountId,
				position.PositionFinancialInstrumentId,
				position.PositionMagicNumber,
				position.Swap,
				0m,
				position.Orders.Where(IsNotNull).Select(order => order.ToPositionOrder(position.PositionId)),
				position.PositionCommision,
				position.MinStopLoss);
			((DomainEntity)aspectContextFunctionType).Timestamp = position.Timestamp.FreeDatabase();
			return aspectContextFunctionType;
		}

		/// <summary>
		/// Dates that are not marked Utc are relabelled as Utc without shifting the clock time. For
		/// example, a Local 10:00 becomes 10:00 Utc, not a converted hour. A null execution or
		/// expiry date stays null.
		/// </summary>
		public static PositionOrder ToPositionOrder(this OrderOutputDTO order, System.Guid positionId)
		{
			var orderCreationDate = order.OrderCreationDate;
			if (orderCreationDate.Kind != DateTimeKind.Utc)
			{
				orderCreationDate = DateTime.SpecifyKind(orderCreationDate, DateTimeKind.Utc);
			}

			var orderExecutionDate = order.OrderExecutionDate;
			if (orderExecutionDate.HasValue && orderExecutionDate.Value.Kind != DateTimeKind.Utc)
			{
				orderExecutionDate = DateTime.SpecifyKind(orderExecutionDate.Value, DateTimeKind.Utc);
			}

			var orderExpiresAt = order.OrderExpiresAt;
			if (orderExpiresAt.HasValue && orderExpiresAt.Value.Kind != DateTimeKind.Utc)
			{
				orderExpiresAt = DateTime.SpecifyKind(orderExpiresAt.Value, DateTimeKind.Utc);
			}

			// The execution rule, state and close reason are cast by number, so they depend on the
			// two enums keeping the same values. A null commission becomes 0, and the error code
			// is always NoError.
			var orderStubServiceFunctionType = new PositionOrder(
				order.OrderId,
				positionId,
				(GarsaVik.Model.Trade.ExecutionRule)order.ExecutionType,
				orderCreationDate,
				order.OrderAskedLot,
				order.OrderAskedPrice,
				orderExpiresAt,
				order.OrderDeviation,
				order.OrderComment,
				order.TradeSystemId,
				order.TradeSystemSessionId,
				orderExecutionDate,
				order.OrderExecutionLots,
				order.OrderExecutionPrice,
				(GarsaVik.Model.Trade.OrderState)order.OrderState,
				order.OrderCommision ?? 0m,
				(GarsaVik.Model.Trade.OrderCloseReason)order.OrderCloseReason,
				GarsaVik.Model.Exceptions.TradeServerErrorCode.NoError,
				order.Swap,
				order.TradeResult);
			return orderStubServiceFunctionType;
		}

		public static GarsaVik.Model.Client.Trade.ModificationType ToModel(this GarsaVik.DTO.NotificationPositionsDTO.ModificationType modificationType)
		{
			// Only five kinds are mapped. Any other value, including one added later to the server
			// enum, throws InvalidCastException.
			switch (modificationType)
			{
				case GarsaVik.DTO.NotificationPositionsDTO.ModificationType.Opened:
					return GarsaVik.Model.Client.Trade.ModificationType.Opened;
				case GarsaVik.DTO.NotificationPositionsDTO.ModificationType.Closed:
					return GarsaVik.Model.Client.Trade.ModificationType.Closed;
				case GarsaVik.DTO.NotificationPositionsDTO.ModificationType.Modified:
					return GarsaVik.Model.Client.Trade.ModificationType.Modified;
				case GarsaVik.DTO.NotificationPositionsDTO.ModificationType.PendingCreated:
					return GarsaVik.Model.Client.Trade.ModificationType.PendingCreated;
				case GarsaVik.DTO.NotificationPositionsDTO.ModificationType.Canceled:
					return GarsaVik.Model.Client.Trade.ModificationType.Canceled;
				default:
					throw new InvalidCastException("Unknown ModificationType: " + modificationType);
			}
		}

		/// <summary>
		/// The account notification's kinds have the same names on the client.
		/// </summary>
		public static GarsaVik.Model.Client.Login.Enums.ModificationType ToModel(this GarsaVik.DTO.NotificationAccountDTO.ModificationType modificationType)
		{
			// Enum.Parse throws ArgumentException if the client enum lacks the name. The numeric
			// values of the two enums may differ, because only names are compared.
			return (GarsaVik.Model.Client.Login.Enums.ModificationType)Enum.Parse(typeof(GarsaVik.Model.Client.Login.Enums.ModificationType), modificationType.ToString());
		}

		public static GarsaVik.Model.Client.Login.Enums.NotificationUpdate SplitAddin(this GarsaVik.DTO.NotificationUpdateDTO.UpdateType updateType)
		{
			// Parsed by name like the account kind, so a missing client name throws
			// ArgumentException.
			return (GarsaVik.Model.Client.Login.Enums.NotificationUpdate)Enum.Parse(typeof(GarsaVik.Model.Client.Login.Enums.NotificationUpdate), updateType.ToString());
		}

		public static InstrumentTradeConditions ShowResource(
			this GarsaVik.PP.Infrastructure.External.Contracts.DTO.InstrumentTradeConditionsDTO tradeConditions, IEventManager settings, List<InstrumentOutputDTO> instruments)
		{
			// First throws InvalidOperationException when no instrument in the list has the
			// conditions' InstrumentId.
			var instrumentOutputDTO = instruments.First(instrument => instrument.InstrumentId == tradeConditions.InstrumentId);
			// The instrument counts as active only when its status is Activated. Every other
			// status passes false.
			var pageSetFunctionType = new ClientInstrument(
				instrumentOutputDTO.InstrumentId,
				instrumentOutputDTO.InstrumentName,
				new Currency(instrumentOutputDTO.Left.Id, instrumentOutputDTO.Left.Name, true),
				new Currency(instrumentOutputDTO.Right.Id, instrumentOutputDTO.Right.Name, true),
				instrumentOutputDTO.Scale,
				instrumentOutputDTO.LotSize,
				instrumentOutputDTO.Description,
				instrumentOutputDTO.OrderNumber,
				settings,
				instrumentOutputDTO.LastAsk,
				instrumentOutputDTO.LastBid,
				0.0d,
				instrumentOutputDTO.LastQuoteTime,
				true,
				instrumentOutputDTO.Status == ActivationStatus.Activated);
			// The same settings object is handed to both the conditions and the instrument it
			// wraps.
			var textFileTreeFunctionType = new InstrumentTradeConditions(
				tradeConditions.InstrumentId,
				tradeConditions.Comission,
				tradeConditions.SwapBuy,
				tradeConditions.SwapSell,
				tradeConditions.MaxNetLot,
				tradeConditions.MaxPendingOrders,
				tradeConditions.MaxOpenPositions,
				settings,
				pageSetFunctionType);
			return textFileTreeFunctionType;
		}

		/// <summary>
		/// The optional timestamp is converted and set on the result. It is not taken from the
		/// transfer log object.
		/// </summary>
		public static MoneyTransferLog SplitAddin(this MoneyTransferLogOutputDTO transferLog, System.Nullable<System.Int64> timestamp)
		{
			return new MoneyTransferLog(
				transferLog.ActionDate,
				transferLog.ActionDescription,
				transferLog.ActionValue,
				(GarsaVik.Model.Client.Trade.MoneyTransactionType)transferLog.BalanceAction,
				transferLog.BalanceValue,
				transferLog.Number) {
				Timestamp = timestamp.FreeDatabase()
			};
		}

		public static ClosePositionResult ToClosePositionResult(this ClosePositionsOutputDTO result)
		{
			// If Orders is null or contains only null entries, the result carries just the
			// position id. For example, orders [null, null] give the id-only form. The null check
			// runs first, so FreeDatabase, which enumerates Orders, never receives a null list.
			return result.Position.Orders == null || !result.Position.Orders.Any(IsNotNull)
				? new ClosePositionResult(result.Position.PositionId, (GarsaVik.Model.Exceptions.ServerErrorCode)result.Error)
				: new ClosePositionResult(result.Position.FreeDatabase(), (GarsaVik.Model.Exceptions.ServerErrorCode)result.Error);
		}

		public static ClosePositionsInputDTO.PositionsType ToPositionsType(this PositionCloseFilter filter)
		{
			// Starts with no flags set. A filter that matches none of the three checks below
			// returns 0.
			ClosePositionsInputDTO.PositionsType positionType = 0;
			// Each flag is tested on its own and copied across. For example, AllPositive|Pending
			// becomes AllPositive|Pending. Any filter flag other than these three is dropped.
			if ((filter & PositionCloseFilter.AllPositive) == PositionCloseFilter.AllPositive)
			{
				positionType |= (ClosePositionsInputDTO.PositionsType.AllPositive);
			}

			if ((filter & PositionCloseFilter.AllNegative) == PositionCloseFilter.AllNegative)
			{
				positionType |= ClosePositionsInputDTO.PositionsType.AllNegative;
			}

			if ((filter & PositionCloseFilter.Pending) == PositionCloseFilter.Pending)
			{
				positionType |= ClosePositionsInputDTO.PositionsType.Pending;
			}

			return positionType;
		}

		#endregion
		#region Methods

		/// <summary>
		/// Predicate for Any in ToClosePositionResult: a position counts as having orders only if at
		/// least one entry is not null.
		/// </summary>
		private static bool IsNotNull(OrderOutputDTO order)
		{
			// Also filters the orders in FreeDatabase, so ToPositionOrder is never called on a
			// null entry.
			return order != null;
		}

		#endregion
		#endregion
	}
}
