/*
 * Internal class with a null Instance and a static method that takes two strings and returns a
 * bool.
 */
namespace Client.Contracts {
    internal sealed class ProjectLayout {
        protected internal static readonly ProjectLayout Instance;

        internal static bool FreeDatabase(string versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
