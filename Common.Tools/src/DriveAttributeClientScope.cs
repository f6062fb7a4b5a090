/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes two strings and is typed to return an int.
 */
namespace Common.Tools
{
    internal sealed class DriveAttributeClientScope
    {
        protected internal static readonly DriveAttributeClientScope versionList;

        internal static int FreeDatabase(string versionList, string previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
