/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class ReferenceDictionaryClientScope
    {
        // FIELDS //

        protected internal static readonly ReferenceDictionaryClientScope versionList = new ReferenceDictionaryClientScope();
    }
}
