/*
 * Cast converts an object to HistoryPositionRecord with a direct cast, so a mismatched type
 * throws.
 */
using Model.Client;

namespace Client.Components
{
    internal sealed class FunctionOptions
    {
        internal static HistoryPositionRecord Cast(object value)
        {
            return (HistoryPositionRecord)value;
        }
    }
}
