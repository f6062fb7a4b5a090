/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    internal sealed class MethodDictionaryClientScope
    {
        // FIELDS //

        protected internal static readonly MethodDictionaryClientScope versionList = new MethodDictionaryClientScope();
    }
}
