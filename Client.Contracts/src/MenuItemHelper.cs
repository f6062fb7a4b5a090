/*
 * Internal class with a null Instance, next to RatesDrawStyle, where Candlestick is 0 and so the
 * default, and None is 3.
 */
namespace Client.Contracts {
    internal sealed class MenuItemHelper {
        protected internal static readonly MenuItemHelper Instance;
    }
}

namespace GarsaVik.Client.Contracts.Chart {
    public enum RatesDrawStyle {
        Candlestick,
        Bar,
        Line,
        None
    }
}
