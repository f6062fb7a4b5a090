using System.ComponentModel;

namespace Client.Components
{
    internal sealed class WindowLayout
    {
        internal static INotifyPropertyChanged Cast(object value)
        {
            // Null when the value cannot raise PropertyChanged; skip subscribing then.
            return value as INotifyPropertyChanged;
        }
    }
}
