/*
 * Multiplies two decimals, so 2.5 times 4 gives 10.0; a product beyond the range of decimal throws
 * OverflowException.
 */
namespace Common.Tools
{
    internal sealed class BookmarkSerializerClientScope
    {
        internal static readonly BookmarkSerializerClientScope versionList;

        internal static decimal FreeDatabase(decimal versionList, decimal previousOutput)
        {
            return versionList * previousOutput;
        }
    }
}
