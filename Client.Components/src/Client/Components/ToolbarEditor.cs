/*
 * FreeComponent converts an object to ColorSubParameter with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;

namespace Client.Components
{
    internal sealed class ToolbarEditor
    {
        internal static ColorSubParameter FreeComponent(object value)
        {
            return value as ColorSubParameter;
        }
    }
}
