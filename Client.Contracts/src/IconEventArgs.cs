/*
 * Holds an internal class whose static Instance stays null, and EnumLineThickness, whose six
 * values are numbered 0 to 5.
 */
namespace Client.Contracts {
    internal sealed class IconEventArgs {
        internal static readonly IconEventArgs Instance;
    }
}

namespace GarsaVik.Client.Contracts.ViewModel {
    public enum EnumLineThickness {
        Thickness1,
        Thickness2,
        Thickness3,
        Thickness4,
        Thickness5,
        Thickness6
    }
}
