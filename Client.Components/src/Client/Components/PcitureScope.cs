/*
 * FreeComponent converts an object to LineThicknessSubParameter with as, returning null rather
 * than throwing when it is not one.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.SubTypes;

namespace Client.Components
{
    internal sealed class PcitureScope
    {
        internal static LineThicknessSubParameter FreeComponent(object value)
        {
            return value as LineThicknessSubParameter;
        }
    }
}
