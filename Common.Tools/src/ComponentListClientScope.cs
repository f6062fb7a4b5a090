/*
 * Declares only a static readonly field of its own type; nothing assigns it, so it stays null.
 */
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    internal sealed class ComponentListClientScope
    {
        protected internal static readonly ComponentListClientScope versionList;
    }
}
