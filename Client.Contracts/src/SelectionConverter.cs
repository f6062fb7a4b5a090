/*
 * Internal class with a null Instance and a static method that takes a MemoryStream and an int.
 */
namespace Client.Contracts {
    internal sealed class SelectionConverter {
        protected internal static readonly SelectionConverter Instance;

        internal static void FreeDatabase(System.IO.MemoryStream versionList, int previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
