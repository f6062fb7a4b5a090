/*
 * Holds a single DependencyObject, created on first access to Instance, whose PriceFormat string
 * starts as null and can be set from code or bound to.
 */
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
    public sealed class XamlParams : DependencyObject
    {
        private XamlParams() { }
        public static readonly DependencyProperty PriceFormatProperty = DependencyProperty.Register("PriceFormat",
            typeof(string), typeof(XamlParams), new UIPropertyMetadata(null));

        public string PriceFormat
        {
            get => (string)GetValue(PriceFormatProperty);
            set => SetValue(PriceFormatProperty, value);
        }

        private static XamlParams _instance;

        public static XamlParams Instance => _instance ?? (_instance = new XamlParams());
    }
}
