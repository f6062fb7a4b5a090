namespace GarsaVik.Properties.Resources
{
    /// <summary>
    /// Texts that the chart panes fall back to.
    /// </summary>
    internal static class Strings
    {
        /// <summary>
        /// Price format used when no instrument gives one.
        /// </summary>
        internal const string PriceFormat = "F5";
    }
}
