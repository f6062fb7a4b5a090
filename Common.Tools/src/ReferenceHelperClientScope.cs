/*
 * Holds one static FileStream slot, explicitly initialised to null.
 */
namespace Common.Tools
{
    using System.IO;

    internal sealed class ReferenceHelperClientScope
    {
        // FIELDS //

        internal static FileStream versionList = null;
    }
}
