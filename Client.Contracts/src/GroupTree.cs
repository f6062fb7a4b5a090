/*
 * Internal class with a static Instance that stays null and a static method that takes a long and
 * returns a byte array.
 */
namespace Client.Contracts {
    internal sealed class GroupTree {
        internal static readonly GroupTree Instance;

        internal static byte[] FreeDatabase(long versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
