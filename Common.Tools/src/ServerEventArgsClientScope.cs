/*
 * Holds a shared instance plus a helper that negates a decimal, e.g. 3.5 gives -3.5 and -2 gives
 * 2.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    internal sealed class ServerEventArgsClientScope
    {
        // FIELDS //

        internal static readonly ServerEventArgsClientScope versionList = new ServerEventArgsClientScope();

        internal static decimal FreeDatabase(decimal versionList)
        {
            return -versionList;
        }
    }
}
