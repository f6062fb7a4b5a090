/*
 * Decides, for a multi-binding, whether a price entered for a position (stop loss, take profit or
 * open price) is allowed, and returns the answer as a bool or as a Visibility. The binding passes
 * the position view model, the price and the digit count. The converter parameter picks which
 * check runs, and the position view model does the validation itself.
 */
using System;
using System.Windows;
using System.Windows.Data;
using GarsaVik.Client.ViewModel.Trade;
using Client.Contracts;

namespace Client.Components
{
    public sealed class PositionPriceAllowedConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Malformed input, such as fewer than three values or a value of the wrong type,
            // yields false rather than an exception.
            if (values == null || values.Length < 3 
                || (values[0] as ActivePositionViewModel) == null || !(values[1] is double) || !(values[2] is int))
            {
                return ToTargetType(targetType, false);
            }

            var positionViewModel = values[0] as ActivePositionViewModel;
            if (NodeToken.FreeComponent(positionViewModel.Model, ImageToken.versionList))
            {
                return ToTargetType(targetType, false);
            }

            var value = (double)values[1];
            var digits = (int)values[2];
            var subString = LineQueue.FreeDatabase(EditorOptions.FreeDatabase(parameter));
            if (subString != null)
            {
                switch (subString)
                {
                    case "StopLoss":
                    case "TakeProfit":
                        // Stop loss and take profit share one check, and the last argument is true
                        // only for "StopLoss".
                        return ToTargetType(targetType, positionViewModel.IsStopLossTakeProfitAllowed(
                            value, 
                            digits, 
                            subString == "StopLoss"));
                    case "OpenPrice":
                        return ToTargetType(targetType, positionViewModel.IsOpenPriceAllowed(value, digits));
                }
            }
            // A parameter that does not resolve to one of the three names, including a null
            // result, throws.
            throw new ArgumentException("parameter");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Bindings that use this converter must be one-way, since converting back always
            // throws.
            throw new InvalidOperationException();
        }

        private static object ToTargetType(Type targetType, bool value)
        {
            // Example: false with a Visibility target gives Collapsed, and any other target type
            // gets the boxed bool.
            if (targetType == typeof(Visibility))
                return value ? Visibility.Visible : Visibility.Collapsed;
            return value;
        }
    }
}
