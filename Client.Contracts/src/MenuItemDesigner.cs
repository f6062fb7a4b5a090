/*
 * Reads a Lazy value: FreeDatabase returns versionList.Value, which runs the factory on first
 * access and returns the stored result after that.
 */
namespace Client.Contracts {
    internal sealed class MenuItemDesigner {
        protected internal static readonly MenuItemDesigner Instance;

        internal static T FreeDatabase<T>(System.Lazy<T> versionList)
        {
            return versionList.Value;
        }
    }
}

namespace GarsaVik.Client.Contracts.Chart.Styles {
    /// <summary>
    /// Left is 0, so an alignment that is never set defaults to Left.
    /// </summary>
    public enum HorizontalAlignment {
        Left,
        Center,
        Right
    }
}
