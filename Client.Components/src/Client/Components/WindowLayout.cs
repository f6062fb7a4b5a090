/*
 * FreeComponent returns the object as INotifyPropertyChanged, or null when it raises no
 * property-change notifications.
 */
using System.ComponentModel;

namespace Client.Components
{
    internal sealed class WindowLayout
    {
        internal static INotifyPropertyChanged FreeComponent(object value)
        {
            return value as INotifyPropertyChanged;
        }
    }
}
