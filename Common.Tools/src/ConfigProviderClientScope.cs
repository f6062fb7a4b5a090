/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Security.Cryptography;

namespace Common.Tools
{
    internal sealed class ConfigProviderClientScope
    {
        protected internal static readonly ConfigProviderClientScope versionList;
    }
}
