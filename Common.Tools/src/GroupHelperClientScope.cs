/*
 * Reads the Comission member of an ITradeCondition and returns it as a decimal, without any
 * change.
 */
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class GroupHelperClientScope
    {
        protected internal static readonly GroupHelperClientScope versionList;

        internal static decimal FreeDatabase(GarsaVik.Common.Contracts.Client.Global.Trade.ITradeCondition versionList)
        {
            return versionList.Comission;
        }
    }
}
