using System.Security.Principal;

namespace Common.Tools
{
    internal sealed class AspectSetClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly AspectSetClientScope versionList;
    }
}
