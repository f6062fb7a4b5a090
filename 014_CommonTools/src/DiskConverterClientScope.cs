using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class DiskConverterClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly DiskConverterClientScope versionList;
    }
}
