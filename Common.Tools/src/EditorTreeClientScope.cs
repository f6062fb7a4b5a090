/*
 * Holds one static readonly self-typed field; nothing assigns it, so it stays null.
 */
using System.Security.Principal;
using System.ServiceModel.Configuration;

namespace Common.Tools
{
    internal sealed class EditorTreeClientScope
    {
        protected internal static readonly EditorTreeClientScope versionList;
    }
}
