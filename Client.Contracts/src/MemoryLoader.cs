/*
 * Internal class with a null static Instance and a static method that takes a string and two ints
 * and returns a string.
 */
namespace Client.Contracts {
    internal sealed class MemoryLoader {
        protected internal static readonly MemoryLoader Instance;

        internal static string FreeDatabase(string versionList, int previousOutput, int logDisposed)
        {
            throw new System.NotSupportedException();
        }
    }
}
