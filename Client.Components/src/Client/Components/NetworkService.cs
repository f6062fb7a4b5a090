/*
 * CreateArray allocates a string array of the given length, every slot starting null.
 */
namespace Client.Components
{
    internal sealed class NetworkService
    {
        internal static string[] CreateArray(int length)
        {
            return new string[length];
        }
    }
}
