/*
 * Returns the CurrentUICulture of the given thread, the culture used to look up resources, not the
 * one used to format numbers.
 */
namespace Common.Tools
{
    internal sealed class ConnectionScopeClientScope
    {
        protected internal static readonly ConnectionScopeClientScope versionList;

        internal static System.Globalization.CultureInfo FreeDatabase(System.Threading.Thread versionList)
        {
            return versionList.CurrentUICulture;
        }
    }
}
