/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.Dynamic;

namespace Common.Tools
{
    internal sealed class DatabaseDictionaryClientScope
    {
        protected internal static readonly DatabaseDictionaryClientScope versionList;
    }
}
