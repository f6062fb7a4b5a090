/*
 * Returns CultureInfo.InvariantCulture, so formatting and parsing done with it ignore the user's
 * regional settings.
 */
namespace Common.Tools
{
    internal sealed class ImageCollectionClientScope
    {
        internal static readonly ImageCollectionClientScope versionList;

        internal static System.Globalization.CultureInfo FreeDatabase()
        {
            return System.Globalization.CultureInfo.InvariantCulture;
        }
    }
}
