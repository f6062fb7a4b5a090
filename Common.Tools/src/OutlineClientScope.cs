/*
 * Holds a shared instance plus a helper that maps a string to an Assembly; every call raises
 * NotSupportedException.
 */
namespace Common.Tools
{
    internal sealed class OutlineClientScope
    {
        // FIELDS //

        internal static readonly OutlineClientScope versionList = new OutlineClientScope();

        internal static System.Reflection.Assembly FreeDatabase(string versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
