/*
 * FreeComponent converts an object to TextParameter with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;

namespace Client.Components
{
    internal sealed class SelectionLayout
    {
        internal static TextParameter FreeComponent(object value)
        {
            return value as TextParameter;
        }
    }
}
