/*
 * FreeComponent converts an object to SymbolSubParameter with as, giving null for null or any
 * other type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;

namespace Client.Components
{
    internal sealed class RegistrySet
    {
        internal static SymbolSubParameter FreeComponent(object value)
        {
            return value as SymbolSubParameter;
        }
    }
}
