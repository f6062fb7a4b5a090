/*
 * Holds a horizontal range as four bindable double dependency properties: lower and upper ends,
 * and minimum and maximum bounds, all defaulting to 0. The CLR setters of the two ends keep
 * LowerValue no greater than UpperValue by silently dropping any value that would cross the other
 * end. Callers moving the range must therefore set the ends in a suitable order.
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
        public HorizontalRangeRuler()
        {
            this.InitializeComponent();
        }

        public static readonly DependencyProperty UpperValueProperty = DependencyProperty.Register("UpperValue", typeof(double), typeof(HorizontalRangeRuler), new FrameworkPropertyMetadata((double)(0)));
        public static readonly DependencyProperty LowerValueProperty = DependencyProperty.Register("LowerValue", typeof(double), typeof(HorizontalRangeRuler), new FrameworkPropertyMetadata((double)(0)));
        /// <summary>
        /// Registered as MinimumValue, matching the CLR property rather than the field name, so
        /// XAML bindings refer to MinimumValue.
        /// </summary>
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register("MinimumValue", typeof(double), typeof(HorizontalRangeRuler), new FrameworkPropertyMetadata((double)(0)));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register("MaximumValue", typeof(double), typeof(HorizontalRangeRuler), new FrameworkPropertyMetadata((double)(0)));

        public double UpperValue
        {
            get
            {
                return (double)GetValue(UpperValueProperty);
            }
            set
            {
                // With LowerValue 5 and UpperValue 10, setting 3 here is ignored and 10 stays;
                // from the defaults of 0, moving the range below 0 needs LowerValue set first.
                if (value >= LowerValue)
                    SetValue(UpperValueProperty, value);
            }
        }
        public double LowerValue
        {
            get
            {
                return (double)GetValue(LowerValueProperty);
            }
            set
            {
                if (value <= UpperValue)
                    SetValue(LowerValueProperty, value);
            }
        }
        public double MinimumValue
        {
            get
            {
                return (double)GetValue(MinimumProperty);
            }
            set
            {
                SetValue(MinimumProperty, value);
            }
        }
        public double MaximumValue
        {
            get
            {
                return (double)GetValue(MaximumProperty);
            }
            set
            {
                SetValue(MaximumProperty, value);
            }
        }
    }
}
