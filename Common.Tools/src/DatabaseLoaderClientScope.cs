/*
 * Finds a public method by name through Type.GetMethod; it returns null when no method matches and
 * throws AmbiguousMatchException when overloads share the name.
 */
namespace Common.Tools
{
    internal sealed class DatabaseLoaderClientScope
    {
        internal static readonly DatabaseLoaderClientScope versionList;

        internal static System.Reflection.MethodInfo FreeDatabase(System.Type versionList, string previousOutput)
        {
            return versionList.GetMethod(previousOutput);
        }
    }
}
