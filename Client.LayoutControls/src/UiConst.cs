namespace GarsaVik.Client.LayoutControls
{
    /// <summary>
    /// Display formats shared by the input controls.
    /// </summary>
    internal static class UiConst
    {
        /// <summary>
        /// Mask of the time box of AdvancedDatePicker.
        /// </summary>
        public const string TimeMask = "HH:mm";
    }
}
