/*
 * Pairs an internal class with a null Instance with EnumLineStyle, whose six values are numbered 0
 * to 5.
 */
namespace Client.Contracts {
    internal sealed class IconSet {
        protected internal static readonly IconSet Instance;
    }
}

namespace GarsaVik.Client.Contracts.ViewModel {
    public enum EnumLineStyle {
        Style1,
        Style2,
        Style3,
        Style4,
        Style5,
        Style6
    }
}
