/*
 * Subtracts the second decimal from the first, so 5.25 minus 1.5 gives 3.75.
 */
namespace Common.Tools
{
    internal sealed class DomainTokenClientScope
    {
        internal static readonly DomainTokenClientScope versionList;

        internal static decimal FreeDatabase(decimal versionList, decimal previousOutput)
        {
            return versionList - previousOutput;
        }
    }
}
