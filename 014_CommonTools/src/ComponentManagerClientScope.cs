namespace Common.Tools
{
    internal sealed class ComponentManagerClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly ComponentManagerClientScope versionList;
    }
}
