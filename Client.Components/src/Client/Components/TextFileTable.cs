/*
 * Cast converts an object to HistoryOrdersView with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.Components.Views;

namespace Client.Components
{
    internal sealed class TextFileTable
    {
        internal static HistoryOrdersView Cast(object value)
        {
            return (HistoryOrdersView)value;
        }
    }
}
