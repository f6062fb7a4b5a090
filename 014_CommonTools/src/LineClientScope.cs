namespace Common.Tools
{
    internal sealed class LineClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly LineClientScope versionList;
    }
}
