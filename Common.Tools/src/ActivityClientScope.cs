/*
 * Declares a static self-typed field that nothing assigns, so it stays null, and a method that
 * takes an ICryptoTransform, a byte array and two ints and is typed to return a byte array.
 */
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Common.Tools
{
    internal sealed class ActivityClientScope
    {
        protected internal static readonly ActivityClientScope versionList;

        internal static byte[] FreeDatabase(System.Security.Cryptography.ICryptoTransform versionList, byte[] previousOutput, int logDisposed, int @lock)
        {
            throw new System.NotSupportedException();
        }
    }
}
