/*
 * Holds a shared instance plus a helper that is true only when the first decimal is strictly less,
 * e.g. 1 against 2.
 */
namespace Common.Tools
{
    internal sealed class StubClientScope
    {
        // FIELDS //
        internal static readonly StubClientScope versionList = new StubClientScope();

        internal static bool FreeDatabase(decimal versionList, decimal previousOutput)
        {
            return versionList < previousOutput;
        }
    }
}
