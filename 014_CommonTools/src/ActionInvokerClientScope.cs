namespace Common.Tools
{
    internal sealed class ActionInvokerClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly ActionInvokerClientScope versionList;
    }
}
