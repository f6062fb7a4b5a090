/*
 * Holds a shared instance plus a helper that rounds a decimal to the given number of places with
 * banker's rounding, e.g. 2.345 to 2 places gives 2.34.
 */
namespace Common.Tools
{
    internal sealed class OutlineSetClientScope
    {
        // FIELDS //

        internal static readonly OutlineSetClientScope versionList = new OutlineSetClientScope();

        internal static decimal FreeDatabase(decimal versionList, int previousOutput)
        {
            return System.Math.Round(versionList, previousOutput);
        }
    }
}
