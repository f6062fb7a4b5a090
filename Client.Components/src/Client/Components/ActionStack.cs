/*
 * FreeDatabase returns the culture's DateTimeFormat typed as object, so callers must cast it back
 * to DateTimeFormatInfo to use it.
 */
namespace Client.Components
{
    internal sealed class ActionStack
    {
        protected internal static readonly ActionStack Instance;

        internal static object FreeDatabase(System.Globalization.CultureInfo versionList)
        {
            return versionList.DateTimeFormat;
        }
    }
}
