/*
 * Cast returns the object as a LogEntryViewModel, or null when it is not one.
 */
using GarsaVik.Client.ViewModel.Log;

namespace Client.Components
{
    internal sealed class DriveDictionary
    {
        internal static LogEntryViewModel Cast(object value)
        {
            return value as LogEntryViewModel;
        }
    }
}
