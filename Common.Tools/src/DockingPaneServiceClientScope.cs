/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a byte array and is typed to return an Assembly.
 */
namespace Common.Tools
{
    internal sealed class DockingPaneServiceClientScope
    {
        internal static readonly DockingPaneServiceClientScope versionList;

        internal static System.Reflection.Assembly FreeDatabase(byte[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
