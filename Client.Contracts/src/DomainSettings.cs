/*
 * Internal class with a static Instance that is never assigned, and so stays null, plus a static
 * method that takes a byte array.
 */
namespace Client.Contracts {
    internal sealed class DomainSettings {
        internal static readonly DomainSettings Instance;

        internal static void FreeDatabase(byte[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
