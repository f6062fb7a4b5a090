/*
 * Holds a single shared price format string as a dependency property, so bindings through Instance
 * see changes made anywhere.
 */
using System.Windows;

namespace GarsaVik.Client.LayoutControls.Tools.Theme
{
	[System.Reflection.Obfuscation]
	public sealed class XamlParams : DependencyObject
	{
		#region Static Fields
		private static XamlParams _instance;

        /// <summary>
        /// Default is null, so PriceFormat reads null until something sets it.
        /// </summary>
        public static readonly DependencyProperty PriceFormatProperty =
            DependencyProperty.Register("PriceFormat", typeof(string), typeof(XamlParams), new PropertyMetadata(null));

		#endregion

		#region Contructors and Destructors
		private XamlParams()
		{
		}

        #endregion

        public static XamlParams Instance
        {
            // Created on first read; later reads return that same object.
            get { return _instance ?? (_instance = new XamlParams()); }
        }

        public string PriceFormat
        {
            get { return (string)GetValue(PriceFormatProperty); }
            set { SetValue(PriceFormatProperty, value); }
        }
	}
}
