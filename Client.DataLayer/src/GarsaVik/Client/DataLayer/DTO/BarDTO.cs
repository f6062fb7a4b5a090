/*
 * Serializable bar holding its time and its open, low, high and close prices as doubles, plus a
 * tick count and the Guid of a bar processor.
 */
using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    [Serializable]
    internal sealed class BarDTO
    {
        public DateTime Time { get; set; }

        public Double Open { get; set; }

        public Double Low { get; set; }

        public Double High { get; set; }

        public Double Close { get; set; }

        public int TickCount { get; set; }

        public Guid BarProcessorId { get; set; }
    }
}
