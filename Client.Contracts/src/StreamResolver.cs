/*
 * Internal class with a null Instance and a static method that takes an int and returns a
 * MemoryStream.
 */
namespace Client.Contracts {
    internal sealed class StreamResolver {
        internal static readonly StreamResolver Instance;

        internal static System.IO.MemoryStream FreeDatabase(int versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
