/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes an int and is typed to return a MemoryStream.
 */
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class ActivatorSetClientScope
    {
        internal static readonly ActivatorSetClientScope versionList;

        internal static System.IO.MemoryStream FreeDatabase(int versionList)
        {
            throw new System.NotSupportedException();
        }
    }
}
