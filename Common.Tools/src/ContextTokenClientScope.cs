/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.ServiceModel;

namespace Common.Tools
{
    internal sealed class ContextTokenClientScope
    {
        protected internal static readonly ContextTokenClientScope versionList;
    }
}
