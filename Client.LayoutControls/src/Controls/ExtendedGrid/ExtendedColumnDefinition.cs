/*
 * Extends a WPF grid column definition with two flags for resizing, and implements
 * ExtendedGridDefinition. IsEnableResize is a dependency property that defaults to true.
 * IsResizeArea is a plain field, so it cannot be bound, styled or animated.
 */
namespace GarsaVik.Client.LayoutControls.Controls.ExtendedGrid
{
    using System.Windows;
    using System.Windows.Controls;

    public class ExtendedColumnDefinition : ColumnDefinition, ExtendedGridDefinition
    {
        public static readonly DependencyProperty IsEnableResizeProperty = DependencyProperty.Register(
            "IsEnableResize", 
            typeof(bool), 
            typeof(ExtendedColumnDefinition), 
            new PropertyMetadata(true));

        /// <summary>
        /// Defaults to false. It changes only through the IsResizeArea setter.
        /// </summary>
        private bool isResizeArea;

        public ExtendedColumnDefinition()
        {
        }

        public bool IsEnableResize
        {
            get
            {
                return (bool)this.GetValue(IsEnableResizeProperty);
            }

            set
            {
                this.SetValue(IsEnableResizeProperty, value);
            }
        }

        public bool IsResizeArea
        {
            get
            {
                return this.isResizeArea;
            }

            set
            {
                this.isResizeArea = value;
            }
        }
    }
}
