/*
 * FreeComponent converts an object to ListParameter with as, returning null when the value is not
 * one.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;

namespace Client.Components
{
    internal sealed class GroupDictionary
    {
        internal static ListParameter FreeComponent(object value)
        {
            return value as ListParameter;
        }
    }
}
