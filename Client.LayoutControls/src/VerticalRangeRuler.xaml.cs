using System.Windows;
using System.Windows.Controls;

namespace GarsaVik.Client.LayoutControls
{
    public partial class VerticalRangeRuler : UserControl
    {
        public VerticalRangeRuler()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Defaults must be the double literal 0.0; an int 0 would fail the property-type check at
        /// registration. All four start at zero, so both sliders sit pinned at 0 until MinimumValue
        /// and MaximumValue are set.
        /// </summary>
        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register("LowerValue", typeof(double), typeof(VerticalRangeRuler), new PropertyMetadata(0.0));
        public static readonly DependencyProperty UpperValueProperty = DependencyProperty.Register("UpperValue", typeof(double), typeof(VerticalRangeRuler), new PropertyMetadata(0.0));
        /// <summary>
        /// The registered name "MinimumValue", not the field name, is what the XAML bindings and
        /// the CLR wrapper use, so renaming one means renaming the others too.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("MinimumValue", typeof(double), typeof(VerticalRangeRuler), new PropertyMetadata(0.0));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("MaximumValue", typeof(double), typeof(VerticalRangeRuler), new PropertyMetadata(0.0));

        /// <summary>
        /// Gets or sets the upper slider value.
        /// </summary>
        /// <value>The upper value.</value>
        public double UpperValue
        {
            get { return (double)GetValue(UpperValueProperty); }
            // Keep these wrappers to bare GetValue/SetValue; WPF bindings write the dependency
            // property directly and skip any extra logic here.
            set { SetValue(UpperValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the lower slider value.
        /// </summary>
        /// <value>The lower value.</value>
        public double LowerValue
        {
            get { return (double)GetValue(LowerValueProperty); }
            set { SetValue(LowerValueProperty, value); }
        }

        /// <summary>
        /// Gets or sets the minimum allowable value for the sliders.
        /// </summary>
        /// <value>The minimum value.</value>
        public double MinimumValue
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Gets or sets the maximum allowable value for the sliders.
        /// </summary>
        /// <value>The maximum value.</value>
        public double MaximumValue
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }
    }
}
