/*
 * Internal class with a null Instance and a static method that takes a string and returns an
 * Assembly.
 */
namespace Client.Contracts {
    internal sealed class SymbolContext {
        internal static readonly SymbolContext Instance;

        internal static System.Reflection.Assembly FreeDatabase(string versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
