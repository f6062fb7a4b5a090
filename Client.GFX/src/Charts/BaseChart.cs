/*
 * WPF element that hosts a single DirectX drawing child and holds the axes, series and theme
 * colours that its renderer reads. The Series collection is the XAML content: its items, the axes
 * and the child are kept as logical children so that they inherit the data context. A derived
 * class must call Initialize so that GetRenderer supplies the renderer to the drawing child.
 * Redraws come from Invalidate, or from the data context raising PropertyChanged for the property
 * named by Id. Measure and arrange pass straight through to the one child.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using GarsaVik.Client.GFX.Data;

namespace GarsaVik.Client.GFX.Charts
{
    /// <summary>
    /// Elements written inside the chart in XAML are added to Series.
    /// </summary>
    [ContentProperty("Series")]
    public abstract class BaseChart : XamlDataProvider
    {
        #region Child

        /// <summary>
        /// The drawing element that does the actual DirectX rendering; it is the only visual child.
        /// </summary>
        private readonly DX2DElement _dxEl = new DX2DElement();

        #endregion

        #region Data

        /// <summary>
        /// Default padding leaves 20 units above and below the drawing area and none at the sides.
        /// </summary>
        public static readonly DependencyProperty DrawingAreaPaddingProperty = DependencyProperty.Register(
            "DrawingAreaPadding", typeof(Thickness), typeof(BaseChart), new PropertyMetadata(new Thickness(0,20,0,20)));

        public static readonly DependencyProperty HighlightYPointsProperty = DependencyProperty.Register(
            "HighlightYPoints", typeof (bool), typeof (BaseChart), new PropertyMetadata(true));

        public static readonly DependencyProperty AxisLabelColorProperty = DependencyProperty.Register(
            "AxisLabelColor", typeof(Color), typeof(BaseChart), new PropertyMetadata(default(Color)));

        public static readonly DependencyProperty BorderColorProperty = DependencyProperty.Register(
            "BorderColor", typeof (Color), typeof (BaseChart), new PropertyMetadata(default(Color)));

        public static readonly DependencyProperty BackgroundColorProperty = DependencyProperty.Register(
            "BackgroundColor", typeof (Color), typeof (BaseChart), new PropertyMetadata(default(Color)));

        #endregion

        #region Private Fields

        private Axis2D _axisX;
        private Axis2D _axisY;
        private UIElement _child;
        /// <summary>
        /// Null until Initialize runs; InvalidateTheme would then throw a NullReferenceException.
        /// </summary>
        private IChart2DRenderer _renderer;

        private readonly ObservableCollection<Series> _series = new ObservableCollection<Series>();

        #endregion

        #region Properties

        public Thickness DrawingAreaPadding
        {
            get { return (Thickness) GetValue(DrawingAreaPaddingProperty); }
            set { SetValue(DrawingAreaPaddingProperty, value); }
        }

        public bool HighlightYPoints
        {
            get { return (bool) GetValue(HighlightYPointsProperty); }
            set { SetValue(HighlightYPointsProperty, value); }
        }

        public Color AxisLabelColor
        {
            get { return (Color) GetValue(AxisLabelColorProperty); }
            set { SetValue(AxisLabelColorProperty, value); }
        }

        public Color BorderColor
        {
            get { return (Color) GetValue(BorderColorProperty); }
            set { SetValue(BorderColorProperty, value); }
        }

        public Color BackgroundColor
        {
            get { return (Color) GetValue(BackgroundColorProperty); }
            set { SetValue(BackgroundColorProperty, value); }
        }

        public Axis2D AxisX
        {
            get { return _axisX; }
            set { SetLogical(ref _axisX, value); }
        }

        public Axis2D AxisY
        {
            get { return _axisY; }
            set { SetLogical(ref _axisY, value); }
        }

        public Collection<Series> Series
        {
            get { return  _series; }
        }

        public Size Dpi
        {
            // Only a setter: the value is passed to the drawing element as a single-precision size
            // and cannot be read back.
            set { _dxEl.Dpi = new SharpDX.Size2F((float)value.Width,(float)value.Height); }
        }

        public bool IntermediateRenderingMode
        {
            get { return _dxEl.IntermediateRenderingMode; }
            set { _dxEl.IntermediateRenderingMode = value; }
        }

        private UIElement Child
        {
            set
            {
                // Nothing happens when the same element is set again, so the element is never
                // added twice as a child.
                if (!Equals(_child, value))
                {
                    // Remove old
                    RemoveVisualChild(_child);
                    RemoveLogicalChild(_child);

                    // Set new
                    _child = value;

                    // The new child is added as both a logical and a visual child, and measure is
                    // invalidated so that layout uses its size.
                    AddLogicalChild(value);
                    AddVisualChild(value);
                    InvalidateMeasure();
                }
            }
        }

        public string Id { get; set; }

        #endregion

        #region Events

        public event EventHandler InitializationError;

        #endregion

        #region Initialization and Constructors

        internal BaseChart()
        {
            // Passes the drawing element's initialization errors on with the chart as sender;
            // nothing is raised when there are no subscribers.
            _dxEl.InitializationError = e => { if(InitializationError != null)InitializationError(this, e);};
            Child = _dxEl;
            AxisX = new Axis2D();
            AxisY = new Axis2D();
            // The weak event manager keeps the series logical children in step with the collection
            // without a strong subscription.
            CollectionChangedEventManager.AddHandler(_series, SeriesOnCollectionChanged);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Invalidate Content
        /// </summary>
        public void Invalidate()
        {
            _dxEl.Invalidate();
        }

        public void InvalidateTheme()
        {
            // Hands the theme refresh to the renderer, so Initialize must have run.
            _renderer.InvalidateTheme();
        }

        /// <summary>
        /// Called on a colour scheme change: the theme's brushes are built again.
        /// </summary>
        public void UpdateColors()
        {
            InvalidateTheme();
        }

        public ImageSource ForceRender(Size size)
        {
            return _dxEl.ForceRender(size);
        }
        
        #endregion

        #region Measure / Arrange

        protected sealed override int VisualChildrenCount
        {
            get
            {
                if (_child != null)
                {
                    // There is at most one visual child: the drawing element, once it is set.
                    return 1;
                }
                return 0;
            }
        }

        protected sealed override Visual GetVisualChild(int index)
        {
            if (_child == null || index != 0)
            {
                // Index 0 is the only valid index, and only while a child exists.
                throw new ArgumentOutOfRangeException("index", index, "Invalid index");
            }
            return _child;
        }

        protected sealed override Size MeasureOverride(Size constraint)
        {
            if (_child != null)
            {
                _child.Measure(constraint);
                // The chart asks for exactly the size its drawing child wants.
                return _child.DesiredSize;
            }

            return default(Size);
        }

        protected sealed override Size ArrangeOverride(Size arrangeSize)
        {
            if (_child != null)
            {
                // The child always fills the whole arranged area.
                _child.Arrange(new Rect(arrangeSize));
            }
            return arrangeSize;
        }

        #endregion

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);

            // The handler moves from the old context to the new one, so a replaced context no
            // longer triggers redraws.
            if (e.Property == DataContextProperty)
            {
                var oldCtx = e.OldValue as INotifyPropertyChanged;
                var newCtx = e.NewValue as INotifyPropertyChanged;
                if (oldCtx != null)
                {
                    oldCtx.PropertyChanged -= OnContextPropertyChanged;
                }
                if (newCtx != null)
                {
                    newCtx.PropertyChanged += OnContextPropertyChanged;
                }
            }
        }

        private void OnContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Redraws only when the changed property's name equals Id; with a null or empty Id,
            // context changes never redraw the chart.
            if (!string.IsNullOrEmpty(Id) && e.PropertyName == Id)
            {
                Invalidate();
            }
        }

        internal abstract IChart2DRenderer GetRenderer();

        /// <summary>
        /// Binds the renderer from GetRenderer to the drawing element; derived constructors call
        /// this.
        /// </summary>
        internal void Initialize()
        {
            _renderer = GetRenderer();
            _dxEl.Renderer = _renderer;
        }

        private void SeriesOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Old items are detached before new ones are attached, so a replace moves the logical
            // child from the old series to the new one.
            if (e.OldItems != null)
            {
                foreach (Series item in e.OldItems)
                {
                    RemoveLogicalChild(item);
                }
            }
            if (e.NewItems != null)
            {
                foreach (Series item in e.NewItems)
                {
                    AddLogicalChild(item);
                }
            }
        }
    }
}
