/*
 * Holds one static readonly self-typed field that nothing assigns, so it stays null.
 */
using System.ServiceModel;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    internal sealed class ClientTableClientScope
    {
        internal static readonly ClientTableClientScope versionList;
    }
}
