/*
 * Internal class with a null Instance and a static method that takes two strings and returns an
 * int.
 */
namespace Client.Contracts {
    internal sealed class StubStream {
        protected internal static readonly StubStream Instance;

        internal static int FreeDatabase(string versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
