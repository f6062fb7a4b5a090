/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ReferenceSetClientScope
    {
        // FIELDS //

        protected internal static readonly ReferenceSetClientScope versionList = new ReferenceSetClientScope();
    }
}
