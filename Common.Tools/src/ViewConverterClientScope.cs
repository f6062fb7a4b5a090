/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using System.ComponentModel.Design;

    using GarsaVik.Common.Contracts;

    internal sealed class ViewConverterClientScope
    {
        // FIELDS //

        internal static readonly ViewConverterClientScope versionList = new ViewConverterClientScope();
    }
}
