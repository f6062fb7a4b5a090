// Stand-in for the DevExpress WPF controls: the bar model types of DevExpress.Xpf.Charts that a
// custom bar model overrides.
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Charts
{
    public abstract class ChartDependencyObject : DependencyObject
    {
        /// <summary>
        /// A new instance of the same kind, used when the object is copied.
        /// </summary>
        protected abstract ChartDependencyObject CreateObject();
    }

    /// <summary>
    /// The control that draws one bar of a model.
    /// </summary>
    public class ModelControl : Control
    {
    }

    public class PredefinedBar2DModelControl : ModelControl
    {
    }

    /// <summary>
    /// Describes how the bars of a 2D bar series are drawn.
    /// </summary>
    public abstract class Bar2DModel : ChartDependencyObject
    {
        public abstract string ModelName { get; }

        protected virtual bool ActualOverlapBars
        {
            get { return true; }
        }

        protected virtual bool ActualInFrontOfAxes
        {
            get { return true; }
        }

        protected virtual bool ActualFlipNegativeBars
        {
            get { return false; }
        }

        protected abstract Bar2DModel CreateObjectForClone();

        protected abstract ModelControl CreateModelControl();
    }
}
