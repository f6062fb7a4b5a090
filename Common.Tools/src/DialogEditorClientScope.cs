/*
 * Reads the LongPositionSwap of an ITradeCondition and returns it as a decimal, without any
 * conversion.
 */
namespace Common.Tools
{
    internal sealed class DialogEditorClientScope
    {
        protected internal static readonly DialogEditorClientScope versionList;

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeCondition versionList)
        {
            return versionList.LongPositionSwap;
        }
    }
}
