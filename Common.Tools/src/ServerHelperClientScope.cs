/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class ServerHelperClientScope
    {
        // FIELDS //

        protected internal static readonly ServerHelperClientScope versionList = new ServerHelperClientScope();
    }
}
