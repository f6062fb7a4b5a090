/*
 * Internal class with a null Instance and a static method that takes a Stream and a
 * CompressionMode and returns a DeflateStream.
 */
namespace Client.Contracts {
    internal sealed class SymbolEventArgs {
        internal static readonly SymbolEventArgs Instance;

        internal static System.IO.Compression.DeflateStream FreeDatabase(System.IO.Stream versionList, System.IO.Compression.CompressionMode previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
