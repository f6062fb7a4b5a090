/*
 * Parses an enum member name into a boxed value of the given enum type; the match is
 * case-sensitive, and an unknown name throws ArgumentException.
 */
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    internal sealed class ImageTokenClientScope
    {
        internal static readonly ImageTokenClientScope versionList;

        internal static object FreeDatabase(System.Type versionList, string previousOutput)
        {
            return System.Enum.Parse(versionList, previousOutput);
        }
    }
}
