/*
 * FreeComponent converts an object to DoubleNumberParameter with as, giving null for null or any
 * other type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;

namespace Client.Components
{
    internal sealed class TreeNodeType
    {
        internal static DoubleNumberParameter FreeComponent(object value)
        {
            return value as DoubleNumberParameter;
        }
    }
}
