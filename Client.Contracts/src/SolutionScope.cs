/*
 * Creates an object of the given Type with Activator.CreateInstance, which uses its public
 * constructor without parameters.
 */
namespace Client.Contracts {
    internal sealed class SolutionScope {
        internal static readonly SolutionScope Instance;

        internal static object FreeDatabase(System.Type versionList)
        {
            return System.Activator.CreateInstance(versionList);
        }
    }
}
