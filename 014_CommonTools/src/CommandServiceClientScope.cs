namespace Common.Tools
{
    internal sealed class CommandServiceClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly CommandServiceClientScope versionList;
    }
}
