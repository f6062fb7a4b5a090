using System.Reflection.Emit;

namespace Common.Tools
{
    internal sealed class ActivityTypeClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly ActivityTypeClientScope versionList;
    }
}
