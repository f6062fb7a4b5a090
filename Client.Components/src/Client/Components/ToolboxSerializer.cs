/*
 * FreeComponent converts an object to ParametersGroupVm with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters;

namespace Client.Components
{
    internal sealed class ToolboxSerializer
    {
        internal static ParametersGroupVm FreeComponent(object value)
        {
            return value as ParametersGroupVm;
        }
    }
}
