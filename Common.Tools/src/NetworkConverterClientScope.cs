/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class NetworkConverterClientScope
    {
        // FIELDS //

        internal static readonly NetworkConverterClientScope versionList = new NetworkConverterClientScope();
    }
}
