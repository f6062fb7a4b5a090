namespace Common.Tools
{
    internal sealed class ClientManagerClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly ClientManagerClientScope versionList;
    }
}
