namespace GarsaVik.Client.Chart
{
    /// <summary>
    /// Names of the view properties and view model properties whose changes the chart view
    /// handles.
    /// </summary>
    internal static class ChartViewNaming
    {
        internal const string Autoscroll = "Autoscroll";
        internal const string Autoscale = "Autoscale";
        internal const string ScaleX = "ScaleX";
        internal const string IsTickChartMode = "IsTickChartMode";
        internal const string Name = "Name";
    }

    /// <summary>
    /// Names of the view model properties that change as the mouse moves over the chart.
    /// </summary>
    internal static class MouseState
    {
        internal const string BeamMemory = "PriceUnderMouse";
        internal const string CopyContext = "PositionUnderMouse";
    }

    /// <summary>
    /// Run-time switches of the chart view.
    /// </summary>
    internal static class Config
    {
        /// <summary>
        /// Off by default: a forced refresh then only invalidates the chart instead of redrawing it
        /// at once.
        /// </summary>
        internal static bool IsExpertMode { get; set; }
    }
}
