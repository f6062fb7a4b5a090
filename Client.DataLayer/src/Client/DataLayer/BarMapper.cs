/*
 * Extension methods convert between the stored BarDTO and the Bar model in both directions.
 */
using GarsaVik.Client.DataLayer.DTO;
using GarsaVik.Model.Client.MarketData;
using System;

namespace Client.DataLayer
{
    /// <summary>
    /// Barのマッピング拡張メソッド
    /// </summary>
    static class BarMapper
    {
        /// <summary>
        /// Barに変換
        /// </summary>
        public static Bar ToModel(this BarDTO dto)
        {
            // Bar takes its prices by position as Open, Close, High, Low, so swapping this order
            // would mix up the values without any error.
            return new Bar(dto.Time, dto.Open, dto.Close, dto.High, dto.Low, dto.TickCount);
        }

        /// <summary>
        /// BarDTOに変換
        /// </summary>
        public static BarDTO ToDTO(this Bar model, Guid barProcessorId)
        {
            // BarProcessorId is not carried by Bar, so the caller supplies it here and ToModel
            // drops it on the way back.
            return new BarDTO()
            {
                Close = model.Close,
                High = model.High,
                Low = model.Low,
                Open = model.Open,
                TickCount = model.TickCount,
                Time = model.Time,
                BarProcessorId = barProcessorId,
            };
        }
    }
}
