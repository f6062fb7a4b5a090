/*
 * Writes a decimal into the Commission property of an OrderTotalDTO; ActionServiceClientScope sets
 * Total and GroupResolverClientScope sets Profit on the same DTO type.
 */
using System.ComponentModel.Composition;

namespace Common.Tools
{
    internal sealed class DialogStreamClientScope
    {
        protected internal static readonly DialogStreamClientScope versionList;

        internal static void FreeDatabase(GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO versionList, decimal previousOutput)
        {
            versionList.Commission = previousOutput;
        }
    }
}
