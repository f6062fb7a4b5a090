/*
 * Holds a single shared readonly instance of its own class, created when the type initialises.
 */
namespace Common.Tools
{
    using System.Diagnostics.Contracts;

    using Microsoft.Win32;

    internal sealed class XmlFileSerializerClientScope
    {
        // FIELDS //

        protected internal static readonly XmlFileSerializerClientScope versionList = new XmlFileSerializerClientScope();
    }

}
