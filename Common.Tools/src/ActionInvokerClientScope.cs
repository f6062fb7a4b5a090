/*
 * Passes a format string and three arguments straight to string.Format, so "{0}/{1}/{2}" with 1, 2
 * and 3 gives "1/2/3".
 */
namespace Common.Tools
{
    internal sealed class ActionInvokerClientScope
    {
        internal static readonly ActionInvokerClientScope versionList;

        internal static string FreeDatabase(string versionList, object previousOutput, object logDisposed, object @lock)
        {
            return string.Format(versionList, previousOutput, logDisposed, @lock);
        }
    }
}
