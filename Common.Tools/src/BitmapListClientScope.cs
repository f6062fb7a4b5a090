/*
 * Holds one writable static PropertyInfo that stays null until some caller assigns it.
 */
using System.Windows;

namespace Common.Tools
{
    internal sealed class BitmapListClientScope
    {
        internal static System.Reflection.PropertyInfo versionList;
    }
}
