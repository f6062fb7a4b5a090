/*
 * CreateArray allocates an Instrument array of the given length, filled with default values.
 */
using Model;

namespace Client.Components
{
    internal sealed class OptionsManager
    {
        internal static Instrument[] CreateArray(int length)
        {
            return new Instrument[length];
        }
    }
}
