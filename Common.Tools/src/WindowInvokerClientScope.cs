/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using System.Windows.Controls;

    internal sealed class WindowInvokerClientScope
    {
        // FIELDS //

        protected internal static readonly WindowInvokerClientScope versionList = new WindowInvokerClientScope();
    }
}
