namespace Common.Tools
{
    internal sealed class DeviceResolverClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly DeviceResolverClientScope versionList;
    }
}
