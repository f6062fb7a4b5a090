/*
 * Shows an element only when the bound value equals the ProgramType set on this converter
 * instance, so each type to match needs its own instance; the converter parameter is ignored.
 */
using System;
using System.Windows;
using System.Windows.Data;
using GarsaVik.Model.Client.Development.Compilation.Source;

namespace GarsaVik.Client.LayoutControls.Tools.Converters
{
    public sealed class ProgramTypeToVisibilityConverter : IValueConverter
    {
        private ProgramType _programType;

        public ProgramType ProgramType
        {
            get { return _programType; }
            set { _programType = value; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null or a value of any other type hides the element rather than throwing.
            if (!(value is ProgramType))
            {
                return Visibility.Collapsed;
            }
            return (ProgramType) value == _programType ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
