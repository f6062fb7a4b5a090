/*
 * Internal class with a null Instance and a static method that takes a string and a char and
 * returns an int.
 */
namespace Client.Contracts {
    internal sealed class PathContext {
        protected internal static readonly PathContext Instance;

        internal static int FreeDatabase(string versionList, char previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
