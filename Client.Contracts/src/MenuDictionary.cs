/*
 * Internal class with a null Instance, next to EventMouseButton, where None comes last at 3, so
 * default(EventMouseButton) is Left.
 */
namespace Client.Contracts {
    internal sealed class MenuDictionary {
        protected internal static readonly MenuDictionary Instance;
    }
}

namespace GarsaVik.Client.Contracts.Chart {
    public enum EventMouseButton {
        Left,
        Middle,
        Right,
        None
    }
}
