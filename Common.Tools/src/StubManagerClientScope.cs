
/*
 * Allocates an object array of the given length with every slot null.
 */
namespace Common.Tools
{
    internal sealed class StubManagerClientScope
    {
        internal static object[] FreeComponent(int versionList)
        {
            return new object[versionList];
        }
    }
}
