/*
 * Internal class with a null Instance and a static method that takes an Assembly and returns a
 * string.
 */
namespace Client.Contracts {
    internal sealed class ResourceAttribute {
        protected internal static readonly ResourceAttribute Instance;

        internal static string FreeDatabase(System.Reflection.Assembly versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
