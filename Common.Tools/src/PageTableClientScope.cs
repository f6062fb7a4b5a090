/*
 * Holds a shared instance plus a helper that reads the InstrumentID Guid of a position; a null
 * position throws NullReferenceException.
 */
namespace Common.Tools
{
    internal sealed class PageTableClientScope
    {
        // FIELDS //

        protected internal static readonly PageTableClientScope versionList = new PageTableClientScope();

        internal static System.Guid FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.IPosition versionList)
        {
            return versionList.InstrumentID;
        }
    }
}
