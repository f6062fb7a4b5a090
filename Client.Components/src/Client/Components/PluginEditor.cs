/*
 * FreeComponent converts an object to LotsParameter with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;

namespace Client.Components
{
    internal sealed class PluginEditor
    {
        internal static LotsParameter FreeComponent(object value)
        {
            return value as LotsParameter;
        }
    }
}
