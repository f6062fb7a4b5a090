/*
 * Event data reporting that a position changed, carrying the position and the kind of
 * modification.
 */
using System;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Programming.TradeSystems;

namespace GarsaVik.Model.Client.Development.ProgramManagement.Trade
{
    [Serializable]
    public class PositionChangedEventArgs: EventArgs
    {
        public PositionChangedEventArgs(IPosition position, ModificationType type)
        {
            Position = position;
            Type = type;
        }

        /// <summary>
        /// Both properties have private setters and are set only in the constructor.
        /// </summary>
        public IPosition Position
        {
            get; private set;
        }

        public ModificationType Type
        {
            get; private set;
        }
    }
}
