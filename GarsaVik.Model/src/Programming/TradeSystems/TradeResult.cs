/*
 * Outcome of a trade request: either the resulting position or a server error code.
 */
using System;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Exceptions;
using GarsaVik.Model.Metadata;

namespace GarsaVik.Model.Programming.TradeSystems
{
    [Serializable]
    [Intellisense(false)]
    public sealed class TradeResult
    {
        [Intellisense(false)]
        public TradeResult(IPosition position)
        {
            Position = position;
            Error = ServerErrorCode.NoErrors;
        }

        [Intellisense(false)]
        public TradeResult(ServerErrorCode code)
        {
            // Rejects NoErrors, so a result built from an error code always carries a real error.
            if (code == ServerErrorCode.NoErrors)
                throw new ArgumentException("Error code should contain error");

            Error = code;
        }

        public IPosition Position { get; private set; }
        public ServerErrorCode Error { get; private set; }

        public bool IsSuccessful
        {
            // Success depends only on Position; a result built with a null position reports
            // NoErrors yet IsSuccessful is false.
            get { return Position != null; }
        }
    }
}
