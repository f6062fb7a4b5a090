/*
 * Declares only a static readonly field of its own type, left null.
 */
using GarsaVik.Common.Infrastructure.Interfaces.Tick;

namespace Common.Tools
{
    internal sealed class ConfigInfoClientScope
    {
        internal static readonly ConfigInfoClientScope versionList;
    }
}
