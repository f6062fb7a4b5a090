/*
 * Declares only a static readonly field of its own type, left null.
 */
using System.ServiceModel;
using System.Windows;

namespace Common.Tools
{
    internal sealed class AssemblyScopeClientScope
    {
        protected internal static readonly AssemblyScopeClientScope versionList;
    }
}
