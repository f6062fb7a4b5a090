/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class VectorSiteClientScope
    {
        // FIELDS //

        protected internal static readonly VectorSiteClientScope versionList = new VectorSiteClientScope();
    }
}
