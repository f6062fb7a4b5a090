/*
 * Holds a shared instance plus a factory that builds a KeyNotFoundException with the given
 * message, as MenuSerializerClientScope does; it is returned, not thrown.
 */
namespace Common.Tools
{
    internal sealed class VectorDesignerClientScope
    {
        // FIELDS //

        internal static readonly VectorDesignerClientScope versionList = new VectorDesignerClientScope();

        internal static System.Collections.Generic.KeyNotFoundException FreeDatabase(string versionList)
        {
            return new System.Collections.Generic.KeyNotFoundException(versionList);
        }
    }
}
