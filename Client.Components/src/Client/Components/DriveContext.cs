/*
 * FreeComponent converts an object to LevelsParameter with as, giving null for null or any other
 * type.
 */
using GarsaVik.Client.ViewModel.ProgramManagement.Parameters.Types;

namespace Client.Components
{
    internal sealed class DriveContext
    {
        internal static LevelsParameter FreeComponent(object value)
        {
            return value as LevelsParameter;
        }
    }
}
