namespace Common.Tools
{
    internal sealed class FunctionProviderClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly FunctionProviderClientScope versionList;
    }
}
