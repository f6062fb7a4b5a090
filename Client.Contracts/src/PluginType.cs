/*
 * Internal class with a null Instance and a static method that takes a Stream and returns a long.
 */
namespace Client.Contracts {
    internal sealed class PluginType {
        protected internal static readonly PluginType Instance;

        internal static long FreeDatabase(System.IO.Stream versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
