/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using System.Windows.Media.TextFormatting;

    internal sealed class OutlineTypeClientScope
    {
        // FIELDS //

        protected internal static readonly OutlineTypeClientScope versionList = new OutlineTypeClientScope();
    }
}
