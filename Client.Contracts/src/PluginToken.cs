/*
 * Returns the Left edge, which is X, of a System.Drawing Rectangle. Passing it by ref avoids
 * copying the struct.
 */
namespace Client.Contracts {
    internal sealed class PluginToken {
        internal static readonly PluginToken Instance;

        internal static int FreeDatabase(ref System.Drawing.Rectangle versionList)
        {
            return versionList.Left;
        }
    }
}
