/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ReferenceStreamClientScope
    {
        // FIELDS //

        protected internal static readonly ReferenceStreamClientScope versionList = new ReferenceStreamClientScope();
    }
}
