/*
 * FreeComponent converts an object to NumberParameter with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;

namespace Client.Components
{
    internal sealed class RegistryDictionary
    {
        internal static NumberParameter FreeComponent(object value)
        {
            return value as NumberParameter;
        }
    }
}
