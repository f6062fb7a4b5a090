/*
 * FreeComponent returns the object as a SymbolItemVm, or null when it is not one.
 */
using GarsaVik.Client.ViewModel.Reports;

namespace Client.Components
{
    internal sealed class GroupList
    {
        internal static SymbolItemVm FreeComponent(object value)
        {
            return value as SymbolItemVm;
        }
    }
}
