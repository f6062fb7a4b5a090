namespace Client.Contracts {
    /// <summary>
    /// Static field with no initializer, so it stays null.
    /// </summary>
    internal sealed class MenuItemResolver {
        protected internal static readonly MenuItemResolver Instance;
    }
}

namespace GarsaVik.Client.Contracts.Chart.Styles {
    public enum VerticalAlignment {
        Top,
        Middle,
        Bottom
    }
}
