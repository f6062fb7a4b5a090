/*
 * Maps trailing stops between TrailingStopDTO and PositionTrailingStop, copying the position id,
 * pips and ticks.
 */
using Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client;
using GarsaVik.Model.Trade;
using Model.Client;
using System;

namespace Client.DataLayer
{
    internal static class TrailingStopMapper
    {
        #region TrailingStop - DTO

        public static PositionTrailingStop FreeComponent(this TrailingStopDTO dto)
        {
            return new PositionTrailingStop(dto.PositionId, dto.Pips, dto.Ticks);
        }

        /// <summary>
        /// The model holds no account, so the caller supplies accountId, and reading drops it
        /// again. Pips is read from TrailingStopPips.
        /// </summary>
        public static TrailingStopDTO FreeDatabase(this PositionTrailingStop trailingStop, Guid accountId)
        {
            var dto = new TrailingStopDTO
            {
                AccountId = accountId,
                Pips = trailingStop.TrailingStopPips,
                PositionId = trailingStop.PositionId,
                Ticks = trailingStop.Ticks
            };
            return dto;
        }

        #endregion
    }
}
