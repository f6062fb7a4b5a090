/*
 * Holds a shared instance plus a factory that creates a plain Exception with the given message; it
 * is returned rather than thrown.
 */
namespace Common.Tools
{
    internal sealed class StreamSetClientScope
    {
        // FIELDS //

        internal static readonly StreamSetClientScope versionList = new StreamSetClientScope();

        internal static System.Exception FreeDatabase(string versionList)
        {
            return new System.Exception(versionList);
        }
    }
}
