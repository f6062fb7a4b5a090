/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes a byte array and returns nothing.
 */
namespace Common.Tools
{
    internal sealed class ClientTypeClientScope
    {
        internal static readonly ClientTypeClientScope versionList;

        internal static void FreeDatabase(byte[] versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
