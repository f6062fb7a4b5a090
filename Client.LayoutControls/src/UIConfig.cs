namespace GarsaVik.Client.LayoutControls
{
    /// <summary>
    /// Settings shared by the controls that draw text themselves.
    /// </summary>
    internal static class UIConfig
    {
        /// <summary>
        /// Font family of the tick bar labels.
        /// </summary>
        public const string UiFont = "Arial";
    }
}
