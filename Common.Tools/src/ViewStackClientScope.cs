/*
 * Holds a single shared readonly instance of its own class, created at type initialisation.
 */
namespace Common.Tools
{
    using System.Net.WebSockets;
    using System.Windows.Controls;

    internal sealed class ViewStackClientScope
    {
        // FIELDS //

        internal static readonly ViewStackClientScope versionList = new ViewStackClientScope();
    }
}
