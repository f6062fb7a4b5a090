namespace Common.Tools
{
    internal sealed class AddinSettingsClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly AddinSettingsClientScope versionList;
    }
}
