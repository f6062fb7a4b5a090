/*
 * Returns the Price of an ITickInfo as a double, unlike the trade helpers here, which pass prices
 * and amounts as decimal.
 */
using System.ComponentModel.Design;
using System.Windows;

namespace Common.Tools
{
    internal sealed class ConfigEventArgsClientScope
    {
        protected internal static readonly ConfigEventArgsClientScope versionList;

        internal static double FreeDatabase(GarsaVik.Common.Infrastructure.Interfaces.Tick.ITickInfo versionList)
        {
            return versionList.Price;
        }
    }
}
