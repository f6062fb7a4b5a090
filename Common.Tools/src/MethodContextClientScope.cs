/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MethodContextClientScope
    {
        // FIELDS //

        protected internal static readonly MethodContextClientScope versionList = new MethodContextClientScope();
    }
}
