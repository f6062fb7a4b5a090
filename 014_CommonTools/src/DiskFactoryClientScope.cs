namespace Common.Tools
{
    internal sealed class DiskFactoryClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly DiskFactoryClientScope versionList;
    }
}
