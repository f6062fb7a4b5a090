/*
 * Returns the LCID of a CultureInfo, the numeric Windows locale identifier of that culture.
 */
namespace Common.Tools
{
    internal sealed class DirectoryProviderClientScope
    {
        protected internal static readonly DirectoryProviderClientScope versionList;

        internal static int FreeDatabase(System.Globalization.CultureInfo versionList)
        {
            return versionList.LCID;
        }
    }
}
