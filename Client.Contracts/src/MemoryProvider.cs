/*
 * Internal class with a null Instance, next to PositionParameter, which names four position
 * fields: open price, stop loss, take profit and volume.
 */
namespace Client.Contracts {
    internal sealed class MemoryProvider {
        internal static readonly MemoryProvider Instance;
    }
}

namespace GarsaVik.Client.Contracts.Chart {
    public enum PositionParameter {
        OpenPrice,
        StopLoss,
        TakeProfit,
        Volume
    }
}
