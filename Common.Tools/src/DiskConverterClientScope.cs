/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes an ICryptoTransform and two byte arrays, each followed by ints, and is typed to return an
 * int.
 */
using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class DiskConverterClientScope
    {
        protected internal static readonly DiskConverterClientScope versionList;

        internal static int FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock, byte[] childLog, int messageToken)
        {
            throw new System.NotSupportedException();
        }
    }
}
