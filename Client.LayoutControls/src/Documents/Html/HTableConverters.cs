using System.Windows.Data;

namespace GarsaVik.Client.LayoutControls.Documents.Html
{
    /// <summary>
    /// Converts a cell for an HTable column (as an IValueConverter) and for a grid (as an
    /// IMultiValueConverter). ConverterMember names the row property handed to Convert; an empty one
    /// hands the whole row.
    /// </summary>
    public interface IHTableColumnConverter : IValueConverter, IMultiValueConverter
    {
        string ConverterMember { get; }

        object ConverterParameter { get; }
    }

    /// <summary>
    /// Builds an HTable cell's text from several values; Members names them ("item" or "value",
    /// optionally followed by a property path).
    /// </summary>
    public interface IHTableMultiDisplayConverter : IMultiValueConverter
    {
        string[] Members { get; }
    }
}
