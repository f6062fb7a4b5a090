/*
 * Cast returns the object as an SmsSignal, or null otherwise.
 */
using Model.Client;

namespace Client.Components
{
    internal sealed class ProcessLoader
    {
        internal static SmsSignal Cast(object value)
        {
            return value as SmsSignal;
        }
    }
}
