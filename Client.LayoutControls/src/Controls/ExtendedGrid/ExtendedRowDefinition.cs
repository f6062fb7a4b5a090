/*
 * Row definition for ExtendedGrid that carries two flags: IsEnableResize, a dependency property
 * defaulting to true, and IsResizeArea, a plain field-backed property.
 */
namespace GarsaVik.Client.LayoutControls.Controls.ExtendedGrid
{
    using System.Windows;
    using System.Windows.Controls;

    public class ExtendedRowDefinition : RowDefinition, ExtendedGridDefinition
    {
        public static readonly DependencyProperty IsEnableResizeProperty =
            DependencyProperty.Register(
            "IsEnableResize",
            typeof(bool),
            typeof(ExtendedRowDefinition),
            new FrameworkPropertyMetadata(true));

        /// <summary>
        /// Not a dependency property, so it cannot be bound or styled; ExtendedGrid.GetRows leaves
        /// out rows where it is true.
        /// </summary>
        private bool isResizeArea;

        public ExtendedRowDefinition()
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
