namespace Common.Tools
{
    internal sealed class ContextStackClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly ContextStackClientScope versionList;
    }
}
