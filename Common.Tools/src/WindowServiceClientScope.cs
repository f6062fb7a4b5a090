/*
 * Holds a single shared readonly instance of its own class, created when the type first
 * initialises.
 */
namespace Common.Tools
{
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;

    internal sealed class WindowServiceClientScope
    {
        // FIELDS //

        protected internal static readonly WindowServiceClientScope versionList = new WindowServiceClientScope();
    }
}
