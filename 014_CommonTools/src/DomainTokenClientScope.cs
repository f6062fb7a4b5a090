namespace Common.Tools
{
    internal sealed class DomainTokenClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly DomainTokenClientScope versionList;
    }
}
