/*
 * Event data carrying an IndicatorInfo and the InfoUpdateType of the change, both readonly public
 * fields fixed at construction.
 */
using System;
using GarsaVik.Model.Programming.Indicators;

namespace GarsaVik.Model.Client.Development.Indicators
{
    public sealed class IndicatorInfoUpdatedEventArgs:EventArgs
    {
        public readonly IndicatorInfo Info;
        public readonly InfoUpdateType Type;

        public IndicatorInfoUpdatedEventArgs(IndicatorInfo info, InfoUpdateType type)
        {
            Info = info;
            Type = type;
        }
    }
}
