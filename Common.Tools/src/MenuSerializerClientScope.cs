/*
 * Holds a shared instance plus a factory that builds a KeyNotFoundException carrying the given
 * message; the exception is returned, so the caller must throw it.
 */
namespace Common.Tools
{
    internal sealed class MenuSerializerClientScope
    {
        // FIELDS //

        internal static readonly MenuSerializerClientScope versionList = new MenuSerializerClientScope();

        internal static System.Collections.Generic.KeyNotFoundException FreeDatabase(string versionList)
        {
            return new System.Collections.Generic.KeyNotFoundException(versionList);
        }
    }
}
