namespace Common.Tools
{
    internal sealed class DeviceScopeClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        internal static readonly DeviceScopeClientScope versionList;
    }
}
