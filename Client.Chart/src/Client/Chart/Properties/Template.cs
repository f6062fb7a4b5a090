namespace Client.Chart.Properties
{
    /// <summary>
    /// Resource keys of the tooltip templates that <see cref="ChartToolTipTemplateSelector"/> picks; the
    /// templates are in Themes/Generic.xaml of this assembly.
    /// </summary>
    internal static class Template
    {
        internal const string ChartTools = "ChartTools";
        internal const string ChartToolsSltp = "ChartToolsSltp";
        internal const string ChartToolsList = "ChartToolsList";
    }
}
