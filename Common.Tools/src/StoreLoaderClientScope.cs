/*
 * Holds a shared instance plus a helper that compares two ints: 3 against 5 gives a negative
 * result, and 5 against 5 gives 0.
 */
namespace Common.Tools
{
    internal sealed class StoreLoaderClientScope
    {
        // FIELDS //

        internal static readonly StoreLoaderClientScope versionList = new StoreLoaderClientScope();

        internal static int FreeDatabase(ref int versionList, int previousOutput)
        {
            return versionList.CompareTo(previousOutput);
        }
    }
}
