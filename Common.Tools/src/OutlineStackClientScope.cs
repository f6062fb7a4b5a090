/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class OutlineStackClientScope
    {
        // FIELDS //

        protected internal static readonly OutlineStackClientScope versionList = new OutlineStackClientScope();
    }
}
