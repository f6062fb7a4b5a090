/*
 * Code-behind for a ruler user control that exposes a lower and upper value plus minimum and
 * maximum bounds as dependency properties, all defaulting to 0. The CLR setters of LowerValue and
 * UpperValue keep lower at or below upper by ignoring writes that would cross the other value.
 * Minimum and maximum are stored without checks.
 */
using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.LayoutControls
{
	/// <summary>
	/// Interaction logic for HorizontalRangeRuler.xaml
	/// </summary>
	public partial class HorizontalRangeRuler : UserControl
	{
		public static readonly DependencyProperty LowerValueProperty =
			 DependencyProperty.Register("LowerValue",
												  typeof(double), typeof(HorizontalRangeRuler),
												  new UIPropertyMetadata(0.0));


		public static readonly DependencyProperty UpperValueProperty =
			 DependencyProperty.Register("UpperValue",
												  typeof(double), typeof(HorizontalRangeRuler),
												  new UIPropertyMetadata(0.0));

		/// <summary>
		/// Registered under the name MinimumValue, as is MaximumProperty under MaximumValue, so
		/// XAML and bindings must use those names.
		/// </summary>
		public static readonly DependencyProperty MinimumProperty =
			 DependencyProperty.Register("MinimumValue",
												  typeof(double), typeof(HorizontalRangeRuler),
												  new UIPropertyMetadata(0.0));

		public static readonly DependencyProperty MaximumProperty =
			 DependencyProperty.Register("MaximumValue",
												  typeof(double), typeof(HorizontalRangeRuler),
												  new UIPropertyMetadata(0.0));

		public double UpperValue
		{
			get { return (double)GetValue(UpperValueProperty); }
			// The CLR setter only writes when the new value keeps the range ordered. Bindings
			// write through the dependency property directly and bypass it.
			set
			{
				if (value >= LowerValue)
					SetValue(UpperValueProperty, value);
			}
		}

		public double LowerValue
		{
			get { return (double)GetValue(LowerValueProperty); }
			set
			{
				// Example: with UpperValue at 5, setting LowerValue to 7 is ignored while 3 is
				// stored. Since both start at 0, UpperValue must be raised before LowerValue.
				if (value <= UpperValue)
					SetValue(LowerValueProperty, value);
			}
		}

		public double MinimumValue
		{
			get { return (double)GetValue(MinimumProperty); }
			set { SetValue(MinimumProperty, value); }
		}

		public double MaximumValue
		{
			get { return (double)GetValue(MaximumProperty); }
			set { SetValue(MaximumProperty, value); }
		}

		public HorizontalRangeRuler()
		{
			InitializeComponent();
		}

	}
}
