/*
 * Holds a single shared readonly instance of its own class.
 */
namespace Common.Tools
{
    internal sealed class MethodManagerClientScope
    {
        // FIELDS //

        internal static readonly MethodManagerClientScope versionList = new MethodManagerClientScope();
    }
}
