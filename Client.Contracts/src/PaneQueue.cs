/*
 * Internal class with a null Instance and a static method that takes a string and NumberStyles and
 * returns a long.
 */
namespace Client.Contracts {
    internal sealed class PaneQueue {
        internal static readonly PaneQueue Instance;

        internal static long FreeDatabase(string versionList, System.Globalization.NumberStyles previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
