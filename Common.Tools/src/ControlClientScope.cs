/*
 * Invokes a Func<decimal> and returns its result; a null delegate throws NullReferenceException
 * before any code runs.
 */
using GarsaVik.Common.Contracts.Client.Global;

namespace Common.Tools
{
    internal sealed class ControlClientScope
    {
        protected internal static readonly ControlClientScope versionList;

        internal static decimal FreeDatabase(System.Func<decimal> versionList)
        {
            return versionList();
        }
    }
}
