/*
 * Builds the commission cell for a position row, for a grid through a multi-value binding and for
 * an HTML table through a single value. Both paths hand ConvertAll an array of the commission and
 * the row. For a PositionViewModel, ConvertAll returns a PositionCommissionMergeableItem whose
 * column span is 0 for market execution and the converter parameter otherwise. The value is the
 * position's commission while it is active, or a fixed pending value otherwise. Converting back is
 * not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using GarsaVik.Client.LayoutControls.Documents.Html;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.ViewModel.Converters.Types;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model.Trade;
using Model;

namespace GarsaVik.Client.ViewModel.Converters
{
    /// <summary>
    /// Converter for commission parameter in grid
    /// </summary>
    public class PositionMergeableCellValueConverter : IHTableColumnConverter
    {
        /// <summary>
        /// Shown for positions that are not active yet, formatted as "0.10".
        /// </summary>
        private static readonly decimal PendingOrderCommission = 0.10M;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) // for grid
        {
            if (values == null || values.Length < 2 || parameter == null)
                return null;

            return ConvertAll(values, parameter);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) // for grid
        {
            throw new NotImplementedException();
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) // for html
        {
            // The HTML path reads the property named "Comission" by reflection and pairs it with
            // the row, matching the grid's two-binding layout.
            return ConvertAll(new[] {DataHelper.ExGetPropValue(value, "Comission"), value}, parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) // for html
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Only an array is meaningful here, and a non-array is returned unchanged; index 1 is
        /// read, so callers must pass at least two elements, as both Convert overloads do.
        /// </summary>
        private static object ConvertAll(object value, object parameter)
        {
            var values = value as object[];

            if (values == null)
                return value;

            if (parameter == null)
                return null;

            var position = values[1] as PositionViewModel;

            // Rows that are not positions, or that AreEqual rejects, show their raw commission
            // value with no merging.
            if (position == null || DomainEntity.AreEqual(position.Model, null))
                return values[0];

            // Example: a non-market row with parameter "3" gets span 3 and direction true, so its
            // text is empty; a market row gets span 0 and shows the formatted commission.
            int colSpan = (position.ExecutionRule.IsMarket()
                               ? 0
                               : System.Convert.ToInt32(parameter)); // Учитываем объединение ячеек по Comission
            var result = new PositionCommissionMergeableItem(colSpan, !position.ExecutionRule.IsMarket());

            // Value is set even when the text is blank, because comparisons use the number rather
            // than the text.
            if (position.IsActive)
                result.Value = position.Comission;
            else
                result.Value = PendingOrderCommission;

            return result;
        }

        public string ConverterMember { get; set; }

        public object ConverterParameter { get; set; }
    }
}
