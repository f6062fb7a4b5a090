/*
 * Internal class with a null Instance and a static method that takes a Stream and a long.
 */
namespace Client.Contracts {
    internal sealed class SymbolEditor {
        protected internal static readonly SymbolEditor Instance;

        internal static void FreeDatabase(System.IO.Stream versionList, long previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
