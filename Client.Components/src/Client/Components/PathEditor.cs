/*
 * FreeComponent converts an object to DateTimeParameter with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;

namespace Client.Components
{
    internal sealed class PathEditor
    {
        internal static DateTimeParameter FreeComponent(object value)
        {
            return value as DateTimeParameter;
        }
    }
}
