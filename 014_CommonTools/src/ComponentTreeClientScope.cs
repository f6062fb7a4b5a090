namespace Common.Tools
{
    internal sealed class ComponentTreeClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly ComponentTreeClientScope versionList;
    }
}
