namespace GarsaVik.Common.UI.Windows.Models
{
    /// <summary>
    /// Where a chosen indicator is added.
    /// </summary>
    public enum ChooseAddingIndicatorType
    {
        ToNewChart,
        ToExistingChart
    }
}
