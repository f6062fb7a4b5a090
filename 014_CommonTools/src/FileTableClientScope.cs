using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class FileTableClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly FileTableClientScope versionList;
    }
}
