/*
 * Declares only a static readonly field of its own type; nothing assigns it, so it stays null.
 */
using GarsaVik.Common.Infrastructure.Interfaces.Tick;
using System.ComponentModel.Composition;

namespace Common.Tools
{
    internal sealed class ConfigListClientScope
    {
        internal static readonly ConfigListClientScope versionList;
    }
}
