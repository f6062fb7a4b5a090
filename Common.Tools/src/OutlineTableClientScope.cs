/*
 * Holds a shared instance plus a helper that takes a stream and a long; every call raises
 * NotSupportedException before the stream is touched.
 */
namespace Common.Tools
{
    internal sealed class OutlineTableClientScope
    {
        // FIELDS //

        protected internal static readonly OutlineTableClientScope versionList = new OutlineTableClientScope();

        internal static void FreeDatabase(System.IO.Stream versionList, long previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
