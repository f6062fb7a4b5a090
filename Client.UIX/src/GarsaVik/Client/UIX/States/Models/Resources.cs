namespace Client.UIX.ViewModels.Editors
{
    /// <summary>
    /// Captions of the panels of a chart profile, and the names of the editor properties that the
    /// profile models follow.
    /// </summary>
    internal static class Resources
    {
        public const string RtJournalItemLeftTopCaption = "Left top";
        public const string RtJournalItemCenterTopCaption = "Center top";
        public const string RtJournalItemCenterBottomCaption = "Center bottom";
        public const string RtJournalItemRightTopCaption = "Right top";
        public const string RtJournalItemRightBottomCaption = "Right bottom";
        public const string RtJournalItemRightBottom2Caption = "Right bottom 2";
        public const string LayoutGridEditorGridLayoutProperty = "GridLayout";
        public const string ChartViewManagerActiveChartViewModelProperty = "ActiveChartViewModel";
    }
}
