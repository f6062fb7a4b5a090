/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using GarsaVik.Common.Contracts;

    using Microsoft.Win32;


    internal sealed class StreamProviderClientScope
    {
        // FIELDS //

        internal static readonly StreamProviderClientScope versionList = new StreamProviderClientScope();
    }
}
