/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ViewOptionsClientScope
    {
        // FIELDS //

        internal static readonly ViewOptionsClientScope versionList = new ViewOptionsClientScope();
    }
}
