/*
 * Internal class with a null Instance and a static method without parameters that returns an
 * Assembly.
 */
namespace Client.Contracts {
    internal sealed class ProcessInfo {
        internal static readonly ProcessInfo Instance;

        internal static System.Reflection.Assembly FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
