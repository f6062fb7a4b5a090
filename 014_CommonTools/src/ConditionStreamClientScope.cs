namespace Common.Tools
{
    internal sealed class ConditionStreamClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly ConditionStreamClientScope versionList;
    }
}
