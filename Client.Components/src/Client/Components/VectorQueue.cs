/*
 * FreeComponent converts an object to ReportsVm with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.ViewModel.Reports;

namespace Client.Components
{
    internal sealed class VectorQueue
    {
        internal static ReportsVm FreeComponent(object value)
        {
            return (ReportsVm)value;
        }
    }
}
