/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using System.Dynamic;

    using GarsaVik.Common.Contracts;

    internal sealed class WindowConverterClientScope
    {
        // FIELDS //

        protected internal static readonly WindowConverterClientScope versionList = new WindowConverterClientScope();
    }
}
