namespace Common.Tools
{
    internal sealed class GroupConverterClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly GroupConverterClientScope versionList;
    }
}
