/*
 * Holds one writable static byte array, shared by all callers and null until some caller assigns
 * it.
 */
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Resources;

namespace Common.Tools
{
    internal sealed class ComponentClientScope
    {
        internal static byte[] versionList;
    }
}
