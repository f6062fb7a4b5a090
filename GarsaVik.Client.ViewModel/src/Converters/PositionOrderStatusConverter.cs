/*
 * Builds the commission or status cell for the open-position and closed-position tables. The
 * parameter selects the mode: "opened" or "closed", optionally followed by "|short" for
 * whole-number formatting; any other value throws ArgumentException. Open rows show "[Placed]"
 * until the position is active, and closed rows always show their commission. The HTML overload
 * returns a PositionOrderStatusItem so it can be compared, while the grid overload calls it and
 * returns the item's display text. Converting back is not supported.
 */
using System;
using System.Globalization;
using System.Windows;
using GarsaVik.Client.LayoutControls.Documents.Html;
using GarsaVik.Client.ViewModel.Converters.Types;
using GarsaVik.Client.ViewModel.Trade;
using Model;

namespace GarsaVik.Client.ViewModel.Converters
{
    public class PositionOrderStatusConverter : IHTableColumnConverter
    {
        /// <summary>
        /// (CLOSED) [идентификатор ордера: закрыт] или [комиссия: "сумма"]
        /// (OPENED) [идентификатор ордера: отложен] или [Comission: "сумма"]
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) // for html
        {
            if (value == null)
                return null;

            var param = parameter as string;
            if (string.IsNullOrEmpty(param))
                throw new ArgumentException("Parameter must be \"opened\" or \"closed\"");

            var tokens = param.Split('|');
            // Example: "closed|short" splits into ["closed","short"], which gives F0 formatting;
            // "opened" alone gives F2. Only an exact "short" in the second token counts.
            bool isShort = tokens.Length > 1 && tokens[1] == "short";

            if (tokens[0] == "opened")
            {
                var positionItem = value as ActivePositionViewModel;
                // Null is returned for a row of another type or one that DomainEntity.AreEqual
                // matches with null, so the cell stays empty.
                if (positionItem == null || DomainEntity.AreEqual(positionItem.Model, null))
                    return null;

                return new PositionOrderStatusItem
                           {
                               IsShortFormat = isShort,
                               Title = !positionItem.IsActive ? "[Placed]" : null,
                               Value = positionItem.Comission
                           };
            }

            if (tokens[0] == "closed")
            {
                var positionItem = value as ClosedPositionViewModel;
                if (positionItem == null)
                    return null;

                return new PositionOrderStatusItem
                           {
                               IsShortFormat = isShort,
                               Value = positionItem.Comission
                           };
            }

            throw new ArgumentException("Parameter must be \"opened\" or \"closed\"");
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) // for html
        {
            throw new NotImplementedException();
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) // for grid
        {
            // The grid binds two values; null is returned while the row binding is unset or the
            // second binding is null.
            if ((values[0] == DependencyProperty.UnsetValue) || (values[1] == null)) // because of two bindings 
                return null;

            var result = Convert(values[0], targetType, parameter, culture);

            if (result == null)
                return result;

            // The grid gets the display string, so the title or the formatted number, rather than
            // the struct.
            return result.ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) // for grid
        {
            throw new NotImplementedException();
        }

        public string ConverterMember { get; set; }

        public object ConverterParameter { get; set; }
    }
}
