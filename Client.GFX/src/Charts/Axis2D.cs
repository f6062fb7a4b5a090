/*
 * Describes one chart axis through dependency properties: grid line colours and switch, label
 * number format, tick mark switches and lengths, and an optional value range. It also owns the two
 * Direct2D grid line brushes built from those colours. OnCreateResources must run against a live
 * device manager before anything reads GridLinesMajorBrush or GridLinesMinorBrush.
 * OnReleaseResources hands both brushes to the disposer when the device goes away. None of the
 * properties has a change callback, so a new colour reaches the brushes only when resources are
 * created again.
 */
using System.Windows;
using System.Windows.Media;
using GarsaVik.Client.GFX.Tools;
using SharpDX.Direct2D1;

namespace GarsaVik.Client.GFX.Charts
{
    public class Axis2D : GarsaVik.Client.GFX.Data.DataContextProvider
    {
        #region Properties

        /// <summary>
        /// Both grid colours default to white; each is turned into a brush only in
        /// OnCreateResources.
        /// </summary>
        public static readonly DependencyProperty GridLinesMajorColorProperty = DependencyProperty.Register(
            "GridLinesMajorColor", typeof (Color), typeof (Axis2D), new PropertyMetadata(Colors.White));

        public static readonly DependencyProperty GridLinesMinorColorProperty = DependencyProperty.Register(
            "GridLinesMinorColor", typeof (Color), typeof (Axis2D), new PropertyMetadata(Colors.White));

        /// <summary>
        /// Switch for drawing grid lines; on by default.
        /// </summary>
        public static readonly DependencyProperty GridLinesIsEnabledProperty = DependencyProperty.Register(
            "GridLinesIsEnabled", typeof (bool), typeof (Axis2D), new PropertyMetadata(true));

        /// <summary>
        /// A .NET numeric format string for axis labels; the default "F0" prints fixed-point
        /// numbers with no decimals.
        /// </summary>
        public static readonly DependencyProperty LabelFormatProperty = DependencyProperty.Register(
            "LabelFormat", typeof (string), typeof (Axis2D), new PropertyMetadata("F0"));

        /// <summary>
        /// Major and minor tick marks are switched on separately; at their defaults of 5 and 3,
        /// major marks are drawn longer.
        /// </summary>
        public static readonly DependencyProperty MajorTickmarksIsEnabledProperty = DependencyProperty.Register(
            "MajorTickmarksIsEnabled", typeof (bool), typeof (Axis2D), new PropertyMetadata(true));

        public static readonly DependencyProperty MajorTickmarksLengthProperty = DependencyProperty.Register(
            "MajorTickmarksLength", typeof (float), typeof (Axis2D), new PropertyMetadata(5f));

        public static readonly DependencyProperty MinorTickmarksIsEnabledProperty = DependencyProperty.Register(
            "MinorTickmarksIsEnabled", typeof (bool), typeof (Axis2D), new PropertyMetadata(true));

        public static readonly DependencyProperty MinorTickmarksLengthProperty = DependencyProperty.Register(
            "MinorTickmarksLength", typeof (float), typeof (Axis2D), new PropertyMetadata(3f));

        /// <summary>
        /// Min and Max default to NaN rather than a number; no range is set until they are
        /// assigned.
        /// </summary>
        public static readonly DependencyProperty MinProperty = DependencyProperty.Register(
            "Min", typeof (double), typeof (Axis2D), new PropertyMetadata(double.NaN));

        public static readonly DependencyProperty MaxProperty = DependencyProperty.Register(
            "Max", typeof (double), typeof (Axis2D), new PropertyMetadata(double.NaN));

        #endregion

        #region Fields

        /// <summary>
        /// Direct2D brushes for the grid; they are bound to the render target they were made on and
        /// are valid only between OnCreateResources and OnReleaseResources.
        /// </summary>
        private SharpDX.Direct2D1.Brush _gridLinesMajorBrush;
        private SharpDX.Direct2D1.Brush _gridLinesMinorBrush;
        #endregion

        /// <summary>
        /// Only this class can replace the brushes; renderers only read them.
        /// </summary>
        internal SharpDX.Direct2D1.Brush GridLinesMajorBrush
        {
            get { return _gridLinesMajorBrush; }
            private set { _gridLinesMajorBrush = value; }
        }

        internal SharpDX.Direct2D1.Brush GridLinesMinorBrush
        {
            get { return _gridLinesMinorBrush; }
            private set { _gridLinesMinorBrush = value; }
        }

        public Color GridLinesMajorColor
        {
            get { return (Color) GetValue(GridLinesMajorColorProperty); }
            set { SetValue(GridLinesMajorColorProperty, value); }
        }

        public Color GridLinesMinorColor
        {
            get { return (Color) GetValue(GridLinesMinorColorProperty); }
            set { SetValue(GridLinesMinorColorProperty, value); }
        }

        public bool GridLinesIsEnabled
        {
            get { return (bool) GetValue(GridLinesIsEnabledProperty); }
            set { SetValue(GridLinesIsEnabledProperty, value); }
        }

        public string LabelFormat
        {
            get { return (string) GetValue(LabelFormatProperty); }
            set { SetValue(LabelFormatProperty, value); }
        }

        public bool MajorTickmarksIsEnabled
        {
            get { return (bool) GetValue(MajorTickmarksIsEnabledProperty); }
            set { SetValue(MajorTickmarksIsEnabledProperty, value); }
        }

        public float MajorTickmarksLength
        {
            get { return (float) GetValue(MajorTickmarksLengthProperty); }
            set { SetValue(MajorTickmarksLengthProperty, value); }
        }

        public bool MinorTickmarksIsEnabled
        {
            get { return (bool) GetValue(MinorTickmarksIsEnabledProperty); }
            set { SetValue(MinorTickmarksIsEnabledProperty, value); }
        }

        public float MinorTickmarksLength
        {
            get { return (float) GetValue(MinorTickmarksLengthProperty); }
            set { SetValue(MinorTickmarksLengthProperty, value); }
        }

        public double Min
        {
            get { return (double) GetValue(MinProperty); }
            set { SetValue(MinProperty, value); }
        }

        public double Max
        {
            get { return (double) GetValue(MaxProperty); }
            set { SetValue(MaxProperty, value); }
        }

        #region Initialize / Release Resources

        /// <summary>
        /// Builds both brushes on the manager's Direct2D render target from the current colours;
        /// call it again after the target is recreated.
        /// </summary>
        internal void OnCreateResources(Interfaces.IDX2DDeviceManager manager)
        {
            GridLinesMinorBrush = new SharpDX.Direct2D1.SolidColorBrush(manager.D2DRenderTarget, D2DHelper.Color4(GridLinesMinorColor));
            GridLinesMajorBrush = new SharpDX.Direct2D1.SolidColorBrush(manager.D2DRenderTarget, D2DHelper.Color4(GridLinesMajorColor));
        }

        /// <summary>
        /// Releases both brushes through the disposer; the ref fields let it act on the stored
        /// references.
        /// </summary>
        internal void OnReleaseResources()
        {
            Disposer.RemoveAndDispose(ref _gridLinesMinorBrush);
            Disposer.RemoveAndDispose(ref _gridLinesMajorBrush);
        }

        #endregion
    }
}
