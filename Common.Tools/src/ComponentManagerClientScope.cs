/*
 * Builds, without throwing it, an ArgumentOutOfRangeException whose single string argument is
 * taken as the parameter name, not as the message.
 */
namespace Common.Tools
{
    internal sealed class ComponentManagerClientScope
    {
        internal static readonly ComponentManagerClientScope versionList;

        internal static System.ArgumentOutOfRangeException FreeDatabase(string versionList)
        {
            return new System.ArgumentOutOfRangeException(versionList);
        }
    }
}
