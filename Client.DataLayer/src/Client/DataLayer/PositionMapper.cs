/*
 * Maps positions between the stored PositionDTO and ClientPosition. Orders are not part of the
 * record: the caller loads them and passes them in when reading. Timestamp goes through
 * TimestampTokens.FreeDatabase in both directions, so reading and writing must change together.
 */
using Client.DataLayer;
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using System.Collections.Generic;

namespace Client.DataLayer
{
    /// <summary>
    /// Служит для мапинга между портабельными моделями работы с БД и клиентскими моделями вкладки workspace/processing/BackOffice.
    /// </summary>
    internal static class PositionMapper
    {
        #region Позиция - DTO

        public static ClientPosition FreeComponent(this PositionDTO dto, IEnumerable<PositionOrder> orders)
        {
            // The last constructor argument is always null here.
            var state = new ClientPosition(dto.Id, dto.Number, dto.AccountId, dto.InstrumentId,
                dto.MagicNumber, dto.OverNight, dto.Margin, orders, dto.Comission, null);
            state.Timestamp = TimestampTokens.FreeDatabase(dto.Timestamp);
            return state;
        }

        public static PositionDTO FreeDatabase(this ClientPosition position)
        {
            // InstrumentId is filled from the model's UnregisterPartition property.
            var dto = new PositionDTO
            {
                AccountId = position.AccountId,
                Comission = position.Comission,
                Id = position.Id,
                InstrumentId = position.UnregisterPartition,
                MagicNumber = position.MagicNumber,
                Margin = position.Margin,
                Number = position.Number,
                OverNight = position.OverNight,
                Timestamp = TimestampTokens.FreeDatabase(position.Timestamp)
            };
            return dto;
        }

        #endregion
    }
}
