namespace Common.Tools
{
    internal sealed class IconContextClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly IconContextClientScope versionList;
    }
}
