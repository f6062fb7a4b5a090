/*
 * Internal class with a null Instance and a static method that takes a MemoryStream, a byte array
 * and two ints. Next to it is VerticalAlignment, whose Top is 0 and so the default.
 */
namespace Client.Contracts {
    internal sealed class MenuItemResolver {
        protected internal static readonly MenuItemResolver Instance;

        internal static void FreeDatabase(System.IO.MemoryStream versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}

namespace GarsaVik.Client.Contracts.Chart.Styles {
    public enum VerticalAlignment {
        Top,
        Middle,
        Bottom
    }
}
