/*
 * Event data that carries one tick and cannot be created without one.
 */
using System;
using GarsaVik.Common.Contracts.Client.TickService.DTO;

namespace Common.Tools
{
    public sealed class TickEventArgs : EventArgs
    {
        private TickInfoDTO tick;
        public TickEventArgs(TickInfoDTO newTick)
        {
            if (newTick == null)
            {
                throw new ArgumentNullException("newTick");
            }
            // Set only here through the private setter, so handlers see the same tick for the
            // whole life of the args.
            Tick = newTick;
        }
        public TickInfoDTO Tick
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return tick; }
            private set { tick = value; }
        }
    }
}
