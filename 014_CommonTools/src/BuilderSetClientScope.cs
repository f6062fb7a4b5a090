namespace Common.Tools
{
    internal sealed class BuilderSetClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly BuilderSetClientScope versionList;
    }
}
