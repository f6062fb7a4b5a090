/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using System.Windows.Controls;

    using GarsaVik.Common.Contracts;

    internal sealed class ViewSetClientScope
    {
        // FIELDS //

        protected internal static readonly ViewSetClientScope versionList = new ViewSetClientScope();
    }
}
