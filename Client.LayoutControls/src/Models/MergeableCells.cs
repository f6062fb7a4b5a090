namespace GarsaVik.Client.LayoutControls.Models
{
    /// <summary>
    /// A cell value that spans ColumnSpan columns of a grid row or HTML table row.
    /// </summary>
    public interface IMergeableCellValue
    {
        int ColumnSpan { get; }
    }

    /// <summary>
    /// A row that decides whether it starts a new odd/even stripe.
    /// </summary>
    public interface IRowAlternationIndex
    {
        bool IncreaseAlternationIndex { get; }
    }

    /// <summary>
    /// How a DxTableView merges cells: ColumnSpan widens a cell whose value spans columns.
    /// </summary>
    public enum MergeCellsMode
    {
        None,
        ColumnSpan
    }
}
