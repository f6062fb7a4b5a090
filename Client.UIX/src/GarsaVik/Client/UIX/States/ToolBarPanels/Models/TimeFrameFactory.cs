namespace GarsaVik.Client.UIX.States.ToolBarPanels.Models
{
    /// <summary>
    /// Rebuilds a saved time frame of the chart from its name and checked flag (the two values that
    /// TimeFrameItemModel keeps).
    /// </summary>
    internal static class TimeFrameFactory
    {
        public static TimeFrame CreateTimeframe(string name, bool isChecked)
        {
            return new TimeFrame(name, isChecked);
        }
    }
}
