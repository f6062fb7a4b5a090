/*
 * CreateArray allocates an object array of the given length; a negative length throws
 * OverflowException.
 */
namespace Client.Components
{
    internal sealed class GroupToken
    {
        internal static object[] CreateArray(int length)
        {
            return new object[length];
        }
    }
}
