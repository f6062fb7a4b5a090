/*
 * Cast returns the object as a SoundSignal, or null otherwise.
 */
using Model.Client;

namespace Client.Components
{
    internal sealed class SelectionQueue
    {
        internal static SoundSignal Cast(object value)
        {
            return value as SoundSignal;
        }
    }
}
