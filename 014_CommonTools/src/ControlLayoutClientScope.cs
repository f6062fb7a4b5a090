namespace Common.Tools
{
    internal sealed class ControlLayoutClientScope
    {
        /// <summary>
        /// Nothing assigns this readonly field, so it always reads null.
        /// </summary>
        protected internal static readonly ControlLayoutClientScope versionList;
    }
}
