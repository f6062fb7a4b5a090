/*
 * Maps orders between the stored OrderDTO and the PositionOrder model. Reading marks each date as
 * UTC and casts stored integers back to their enums. Writing copies every field and casts the
 * enums to int, so enum values and stored numbers must stay in step.
 */
using Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Trade;
using Model.Client;
using System;

namespace Client.DataLayer
{
    /// <summary>
    /// Служит для мапинга между портабельными моделями работы с БД и клиентскими моделями вкладки workspace/processing/BackOffice.
    /// </summary>
    internal static class OrderMapper
    {
        #region Ордер - DTO

        public static PositionOrder FreeComponent(this OrderDTO dto)
        {
            var date = dto.Created;
            // SpecifyKind only relabels the value and does not shift the clock. A Created read
            // back as Unspecified 10:00 becomes 10:00 UTC, so the result is the right instant only
            // if the value was stored in UTC.
            if (date.Kind != DateTimeKind.Utc)
                date = DateTime.SpecifyKind(date, DateTimeKind.Utc);

            // The two optional dates get the same treatment only when present; a null stays null.
            DateTime? dateExecuted = dto.DateExecuted;
            if (dateExecuted.HasValue)
            {
                var dde = dateExecuted.Value;
                if (dde.Kind != DateTimeKind.Utc)
                    dateExecuted = DateTime.SpecifyKind(dde, DateTimeKind.Utc);
            }

            DateTime? dateExpire = dto.ExpiresAt;
            if (dateExpire.HasValue)
            {
                var dde = dateExpire.Value;
                if (dde.Kind != DateTimeKind.Utc)
                    dateExpire = DateTime.SpecifyKind(dde, DateTimeKind.Utc);
            }

            // Integers are cast straight to enums with no range check, so an unknown stored number
            // gives an undefined enum value instead of an error.
            var state = new PositionOrder(dto.Id, dto.PositionId, (ExecutionRule)dto.ExecutionRule, date,
                dto.AskedLots, dto.AskedPrice, dateExpire, dto.Deviation, dto.Comment, dto.StrategyId, dto.StrategySessionId,
                                   dateExecuted, dto.ExecutionLots, dto.ExecutionPrice, (OrderState)dto.State, dto.Comission,
                                   (OrderCloseReason)dto.CloseReason, (TradeServerErrorCode)dto.ErrorCode, dto.Swap, dto.TradeResult);
            return state;
        }

        public static OrderDTO FreeDatabase(this PositionOrder order)
        {
            // Dates are copied as they are, keeping whatever Kind the model carries.
            var dto = new OrderDTO()
            {
                AskedLots = order.AskedLots,
                AskedPrice = order.AskedPrice,
                ExecutionLots = order.ExecutionLots,
                ExecutionPrice = order.ExecutionPrice,
                Id = order.Id,
                PositionId = order.PositionId,
                CloseReason = (int)order.CloseReason,
                Created = order.Created,
                Comission = order.Comission,
                Comment = order.Comment,
                DateExecuted = order.DateExecuted,
                Deviation = order.Deviation,
                ErrorCode = (int)order.ErrorCode,
                ExecutionRule = (int)order.ExecutionRule,
                ExpiresAt = order.ExpiresAt,
                State = (int)order.State,
                StrategyId = order.StrategyId,
                StrategySessionId = order.StrategySessionId,
                Swap = order.Swap,
                TradeResult = order.TradeResult,
            };
            return dto;
        }

        #endregion
    }
}
