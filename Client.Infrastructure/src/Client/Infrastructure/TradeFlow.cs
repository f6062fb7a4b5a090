using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using GarsaVik.PP.Infrastructure.External.Contracts;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;
using Model;
using Model.Client;

namespace Client.Infrastructure
{
	/// <summary>
	/// Trading through the trade server: market and position operations. Like the login flow, every
	/// method returns a task that is created but not started; the decorator runs it.
	/// </summary>
	internal sealed class TradeFlow : IMarketService, IPositionService, IDisposable
	{
		private readonly ITradeService tradeService;

		public TradeFlow(ITradeService tradeService, IEventManager domainEventManager)
		{
			this.tradeService = tradeService;
		}

		#region IMarketService

		public Task<ClientPosition> OpenMarketPosition(Guid instrumentId, ExecutionRule type, decimal lots, double price, int deviation, double? stopLoss,
			double? takeProfit, string comment, int? stopLossPip, int? takeProfitPip, int? magicNumber = null, Guid? strategyId = null, Guid? strategySessionId = null)
		{
			return OpenPendingPosition(instrumentId, type, lots, price, deviation, null, stopLoss, takeProfit, comment, stopLossPip, takeProfitPip, magicNumber,
				strategyId, strategySessionId);
		}

		public Task<ClientPosition> OpenPendingPosition(Guid instrumentId, ExecutionRule rule, decimal lots, double price, int deviation, DateTime? expiresAt,
			double? stopLoss, double? takeProfit, string comment, int? positionStopLossPip, int? positionTakeProfitPip, int? magicNumber = null,
			Guid? strategyId = null, Guid? strategySessionId = null)
		{
			return new Task<ClientPosition>(() => tradeService.Open(new OrderOpenInputDTO
			{
				OrderFinancialInstrumentId = instrumentId,
				OrderType = (ExecutionRuleEnumDTO)rule,
				OrderLot = lots,
				OrderOpenPrice = price,
				OrderDeviation = deviation,
				OrderExpiresAt = expiresAt,
				PositionStopLoss = stopLoss,
				PositionTakeProfit = takeProfit,
				OrderComment = comment,
				PositionStopLossPip = positionStopLossPip,
				PositionTakeProfitPip = positionTakeProfitPip,
				PositionMagicNumber = magicNumber,
				TradeSystemId = strategyId,
				TradeSystemSessionId = strategySessionId
			}).FreeDatabase());
		}

		public Task<ClientPosition> ModifyMarketPosition(Guid positionId, double? stopLoss, double? takeProfit, string comment, Guid? strategyId = null,
			Guid? strategySessionId = null)
		{
			return new Task<ClientPosition>(() => tradeService.Modify(new OrderModifyInputDTO
			{
				PositionId = positionId,
				PositionStopLoss = stopLoss,
				PositionTakeProfit = takeProfit,
				OrderComment = comment,
				TradeSystemId = strategyId,
				TradeSystemSessionId = strategySessionId
			}).FreeDatabase());
		}

		public Task<ClientPosition> ModifyPendingPosition(Guid positionId, decimal lots, double price, int deviation, DateTime? expiresAt, double? stopLoss,
			double? takeProfit, string comment, Guid? strategyId = null, Guid? strategySessionId = null)
		{
			return new Task<ClientPosition>(() => tradeService.ModifyPendingOrder(new OrderPendingModifyInputDTO
			{
				PositionId = positionId,
				OrderLot = lots,
				OrderAskedPrice = price,
				OrderDeviation = deviation,
				OrderExpiresAt = expiresAt,
				PositionStopLoss = stopLoss,
				PositionTakeProfit = takeProfit,
				OrderComment = comment,
				TradeSystemId = strategyId,
				TradeSystemSessionId = strategySessionId
			}).FreeDatabase());
		}

		/// <summary>
		/// The flag of the result tells whether the server still holds anything of the position.
		/// </summary>
		public Task<Tuple<ClientPosition, bool>> CloseMarketPositionExContainsAny(Guid positionId, decimal lots, double price, int deviation, string comment,
			long positionTimestamp, Guid? strategyId = null, Guid? strategySessionId = null)
		{
			return new Task<Tuple<ClientPosition, bool>>(() => ToResult(tradeService.CloseExt(new OrderCloseInputDTO
			{
				PositionId = positionId,
				PositionLot = lots,
				ClosePrice = price,
				Deviation = deviation,
				OrderComment = comment,
				Timestamp = positionTimestamp,
				TradeSystemId = strategyId,
				TradeSystemSessionId = strategySessionId
			})));
		}

		/// <summary>
		/// The request carries a transaction id, so the server operation can be cancelled while it runs.
		/// </summary>
		public CancellableTask<ClosePositionResult[]> ClosePositions(Guid[] positionsId, PositionCloseFilter closeFilter, string comment,
			Guid? strategyId = null, Guid? strategySessionId = null)
		{
			var transactionId = Guid.NewGuid();
			return new CancellableTask<ClosePositionResult[]>(
				() => tradeService.ClosePositions(new ClosePositionsInputDTO
				{
					PositionIds = positionsId,
					TypeOfPositions = closeFilter.ToPositionsType(),
					Comment = comment,
					StrategyId = strategyId,
					StrategySessionId = strategySessionId,
					TransactionId = transactionId
				}).Select(result => result.ToClosePositionResult()).ToArray(),
				() => Task.Factory.StartNew(() => tradeService.CancelOperation(transactionId)));
		}

		public Task<Tuple<ClientPosition, bool>> CancelPendingPositionExContainsAny(Guid positionId, long positionTimestamp, Guid? strategyId = null,
			Guid? strategySessionId = null)
		{
			return new Task<Tuple<ClientPosition, bool>>(() => ToResult(tradeService.CancelExt(new OrderPendingCancelDTO
			{
				PositionId = positionId,
				Timestamp = positionTimestamp,
				TradeSystemId = strategyId,
				TradeSystemSessionId = strategySessionId
			})));
		}

		public Task<decimal> GetComissionForOneLot(Guid instrumentId)
		{
			return new Task<decimal>(() => tradeService.GetComissionForInstrument(instrumentId));
		}

		/// <summary>
		/// Each entry: the instrument, when the minimum stop-loss came into force and left it, and its value.
		/// </summary>
		public Task<List<Tuple<Guid, DateTime, DateTime?, int>>> GetIpammHistoryStoploss(Guid instrumentId, DateTime from, DateTime to)
		{
			return new Task<List<Tuple<Guid, DateTime, DateTime?, int>>>(() => tradeService
				.GetSlHistory(new SlHistoryRequestDTO { InstrumentId = instrumentId, DateFrom = from, DateTo = to })
				.Select(item => Tuple.Create(instrumentId, item.DateActivate, item.DateDeactivate, item.MinStopLoss))
				.ToList());
		}

		#endregion

		#region IPositionService

		public Task<ClientPosition[]> GetActivePositions()
		{
			return new Task<ClientPosition[]>(() => GetOpenPositions(null));
		}

		public Task<ClientPosition> GetActivePosition(Guid id)
		{
			return new Task<ClientPosition>(() => GetOpenPositions(id).SingleOrDefault());
		}

		public Task<ClientPosition[]> GetClosedPositions(DateTime from, DateTime till)
		{
			return new Task<ClientPosition[]>(() => ToPositions(GetClosed(new PositionCloseInfoInputDTO
			{
				DateStart = from,
				DateEnd = till,
				ServerAnswerType = PositionCloseInfoInputDTO.Includes.Position
			})));
		}

		public Task<ClientPosition[]> GetClosedPositions(long positionTimestamp)
		{
			return new Task<ClientPosition[]>(() => ToPositions(GetClosed(new PositionCloseInfoInputDTO
			{
				TimeStampPositions = positionTimestamp,
				ServerAnswerType = PositionCloseInfoInputDTO.Includes.Position
			})));
		}

		public Task<MoneyTransferLog[]> GetMoneyTransferLog(DateTime from, DateTime till)
		{
			return new Task<MoneyTransferLog[]>(() => ToTransferLog(GetClosed(new PositionCloseInfoInputDTO
			{
				DateStart = from,
				DateEnd = till,
				ServerAnswerType = PositionCloseInfoInputDTO.Includes.MoneyTransferLog
			})));
		}

		/// <summary>
		/// Positions and transfers changed since the two timestamps, in one request.
		/// </summary>
		public Task<Tuple<ClientPosition[], MoneyTransferLog[]>> GetClosedPositionsEx(long positionTimestamp, long transferLogTimestamp)
		{
			return new Task<Tuple<ClientPosition[], MoneyTransferLog[]>>(() =>
			{
				var closed = GetClosed(new PositionCloseInfoInputDTO
				{
					TimeStampPositions = positionTimestamp,
					TimeStampMoneyTransferLogs = transferLogTimestamp,
					ServerAnswerType = PositionCloseInfoInputDTO.Includes.Full
				});
				return Tuple.Create(ToPositions(closed), ToTransferLog(closed));
			});
		}

		/// <summary>
		/// The balance the account had at the given time.
		/// </summary>
		public Task<decimal> GetBalance(DateTime from)
		{
			return new Task<decimal>(() => GetClosed(new PositionCloseInfoInputDTO
			{
				DateStart = from,
				ServerAnswerType = PositionCloseInfoInputDTO.Includes.MoneyTransferLog
			}).StartingBalanceValue);
		}

		public Task<decimal> GetBalance()
		{
			return new Task<decimal>(() => tradeService.GetOpenPositions(new PositionOpenInfoInputDTO
			{
				ServerAnswerType = PositionOpenInfoInputDTO.Includes.Account
			}).AccountInfo.Balance);
		}

		#endregion

		/// <summary>
		/// Holds nothing of its own to release: every call is a request of its own.
		/// </summary>
		public void Dispose()
		{
		}

		private ClientPosition[] GetOpenPositions(Guid? positionId)
		{
			return tradeService.GetOpenPositions(new PositionOpenInfoInputDTO
			{
				ServerAnswerType = PositionOpenInfoInputDTO.Includes.Position,
				PositionId = positionId
			}).Position.Select(position => position.FreeDatabase()).ToArray();
		}

		private ResponsePositionsCloseOutputDTO GetClosed(PositionCloseInfoInputDTO request)
		{
			return tradeService.GetClosedPositions(request, null);
		}

		private static ClientPosition[] ToPositions(ResponsePositionsCloseOutputDTO closed)
		{
			return closed.Positions.Select(position => position.FreeDatabase()).ToArray();
		}

		private static MoneyTransferLog[] ToTransferLog(ResponsePositionsCloseOutputDTO closed)
		{
			return closed.MoneyTransferLog.Select(log => log.SplitAddin(closed.TimeStampMoneyTransferLogs)).ToArray();
		}

		private static Tuple<ClientPosition, bool> ToResult(PositionOutputInfoDTO result)
		{
			return Tuple.Create(result.Position.FreeDatabase(), result.IsContainsAny);
		}
	}
}
