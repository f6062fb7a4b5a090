/*
 * Checks reference identity: FreeDatabase is true only for the same object, or for two nulls, and
 * ignores any Equals override.
 */
namespace Client.Contracts {
    internal sealed class MenuItemOptions {
        internal static readonly MenuItemOptions Instance;

        internal static bool FreeDatabase(object versionList, object previousOutput)
        {
            return ReferenceEquals(versionList, previousOutput);
        }
    }
}
