/*
 * Sets the Total property of the given OrderTotalDTO to the supplied decimal; the static
 * self-typed field is never assigned and stays null.
 */
using System.ComponentModel.Composition;

namespace Common.Tools
{
    internal sealed class ActionServiceClientScope
    {
        protected internal static readonly ActionServiceClientScope versionList;

        internal static void FreeDatabase(GarsaVik.Common.Contracts.Client.DTO.OrderTotalDTO versionList, decimal previousOutput)
        {
            versionList.Total = previousOutput;
        }
    }
}
