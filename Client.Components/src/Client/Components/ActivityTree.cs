/*
 * Holds one writable static CultureInfo, Culture, shared by all code that reads it.
 */
using System.Globalization;

namespace Client.Components
{
    internal sealed class ActivityTree
    {
        internal static CultureInfo Culture;
    }
}
