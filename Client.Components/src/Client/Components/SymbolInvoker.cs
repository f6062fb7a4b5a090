/*
 * Cast returns the object as a BaseWindow, including derived windows, or null when it is not one.
 */
using GarsaVik.Common.UI.Windows;

namespace Client.Components
{
    internal sealed class SymbolInvoker
    {
        internal static BaseWindow Cast(object value)
        {
            return value as BaseWindow;
        }
    }
}
