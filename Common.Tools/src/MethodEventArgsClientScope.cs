/*
 * Holds a shared instance plus a helper that unwraps a nullable decimal; Value throws
 * InvalidOperationException when no value is held.
 */
namespace Common.Tools
{
    internal sealed class MethodEventArgsClientScope
    {
        // FIELDS //

        internal static readonly MethodEventArgsClientScope versionList = new MethodEventArgsClientScope();

        internal static decimal FreeDatabase(ref decimal? versionList)
        {
            return versionList.Value;
        }
    }
}
