namespace Common.Tools
{
    internal sealed class ConnectionDictionaryClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly ConnectionDictionaryClientScope versionList;
    }
}
