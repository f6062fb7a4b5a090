using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Tools;
using UIElement = System.Windows.UIElement;

namespace GarsaVik.Client.LayoutControls
{
    /// <summary>
    /// Элемент управления ScrollBox, поддерживает отображения плавного перемещения содержимого с помощью мыши
    /// и колёсика мыши.
    /// </summary>

    [TemplatePart(Name = "PART_ScrollContentPresenter", Type = typeof(ScrollContentPresenter))]
    public class ScrollBox : ScrollViewer
    {
        /// <summary>
        /// Начальное значения отступа в пикселях для колёсика мыши.
        /// </summary>
        private const double Begin = 0;

        /// <summary>
        /// Видимое свойство FramesPerSecond.
        /// </summary>
        public static readonly DependencyProperty FramesPerSecondProperty = DependencyProperty.Register(
            "FramesPerSecond", 
            typeof(int), 
            typeof(ScrollBox), 
            new PropertyMetadata(60));

        /// <summary>
        /// Видимое свойство MinimumForDrag.
        /// </summary>
        public static readonly DependencyProperty MinimumForDragProperty = DependencyProperty.Register(
            "MinimumForDrag",
            typeof(int),
            typeof(ScrollBox),
            new PropertyMetadata(5));

        /// <summary>
        /// Видимое свойство ScrollDuration.
        /// </summary>
        public static readonly DependencyProperty ScrollDurationProperty = DependencyProperty.Register(
            "ScrollDuration",
            typeof(int),
            typeof(ScrollBox),
            new PropertyMetadata(600));

        /// <summary>
        /// Видимое свойство IsDragging.
        /// </summary>
        public static readonly DependencyProperty IsDraggingProperty = DependencyProperty.Register(
            "IsDragging", 
            typeof(bool), 
            typeof(ScrollBox),
            new FrameworkPropertyMetadata(false));

        /// <summary>
        /// Видимое свойство IsStatic.
        /// </summary>
        public static readonly DependencyProperty IsStaticProperty = DependencyProperty.Register(
            "IsStatic",
            typeof(bool),
            typeof(ScrollBox),
            new PropertyMetadata(false));

        /// <summary>
        /// Свойство прикрепления, необходимо ли использовать для определения работы мыши элементы
        /// с включённым ScrollBox. Свойство прикрепления IsPreviewMouseEnabledProperty равно толтько DependencyProperty.
        /// </summary>
        public static readonly DependencyProperty IsPreviewMouseEnabledProperty = DependencyProperty.RegisterAttached(
            "IsPreviewMouseEnabled", 
            typeof(bool), 
            typeof(ScrollBox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Метод установки значения IsPreviewMouseEnabledProperty.
        /// </summary>
        public static void SetIsPreviewMouseEnabled(UIElement element, bool value)
        {
            element.SetValue(IsPreviewMouseEnabledProperty, value);
        }

        /// <summary>
        /// Метод возвращения значения IsPreviewMouseEnabledProperty.
        /// </summary>
        public static bool GetIsPreviewMouseEnabled(UIElement element)
        {
            return (bool)element.GetValue(IsPreviewMouseEnabledProperty);
        }

        /// <summary>
        /// Свойство прикрепления, включена ли обработка клика по горизантальной полосе прокрутки.
        /// </summary>
        public static readonly DependencyProperty HorizontalMouseHandleIsEnabledProperty = DependencyProperty.RegisterAttached(
            "HorizontalMouseHandleIsEnabled", 
            typeof(bool),
            typeof(ScrollBox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Метод устновки значения HorizontalMouseHandleIsEnabledProperty.
        /// </summary>
        public static void SetHorizontalMouseHandleIsEnabled(UIElement element, bool value)
        {
            element.SetValue(HorizontalMouseHandleIsEnabledProperty, value);
        }
        
        /// <summary>
        /// Метод возвращения значения HorizontalMouseHandleIsEnabledProperty.
        /// </summary>
        public static bool GetHorizontalMouseHandleIsEnabled(UIElement element)
        {
            return (bool) element.GetValue(HorizontalMouseHandleIsEnabledProperty);
        }

        /// <summary>
        /// Свойство прикрепление, включена ли обработка клика по вертикальной полосе прокрутки.
        /// </summary>
        public static readonly DependencyProperty VerticalMouseHandleIsEnabledProperty = DependencyProperty.RegisterAttached(
           "VerticalMouseHandleIsEnabled",
           typeof(bool),
           typeof(ScrollBox),
           new FrameworkPropertyMetadata(true, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Метод установки значения VerticalMouseHandleIsEnabledProperty.
        /// </summary>
        public static void SetVerticalMouseHandleIsEnabled(UIElement element, bool value)
        {
            element.SetValue(VerticalMouseHandleIsEnabledProperty, value);
        }

        /// <summary>
        /// Метод возвращения значения VerticalMouseHandleIsEnabledProperty.
        /// </summary>
        public static bool GetVerticalMouseHandleIsEnabled(UIElement element)
        {
            return (bool) element.GetValue(VerticalMouseHandleIsEnabledProperty);
        }

        /// <summary>
        /// Частное значения ScrollContentPresenter, внутреннего компонента.
        /// </summary>
        private ScrollContentPresenter _contentPresenter;

        /// <summary>
        /// Частное значение, разрешено ли перемещение.
        /// </summary>
        private bool _dragAllowed;

        /// <summary>
        /// Частное значение, разрешено ли перемещение по пиксилям.
        /// </summary>
        private bool _dragAllowedByPixelLimit;

        /// <summary>
        /// Частное значение времени последнего приращения отступа.
        /// </summary>
        private DateTime _lastTime;

        /// <summary>
        /// Частное значение первой точки на экране клика мыши.
        /// </summary>
        private Point _firstMousePosition;

        /// <summary>
        /// Частное значение последней точки на экране клика мыши.
        /// </summary>
        private Point _lastMousePosition;

        /// <summary>
        /// Частное значение, активно ли колёсико мыши.
        /// </summary>
        private bool _mouseWheelScrollActive;

        /// <summary>
        /// Частное значение, счётчик отступов при событии колёсика мыши.
        /// </summary>
        private int _mouseWheelScrollCount;

        /// <summary>
        /// Частное значение, включён ли элемент смещения.
        /// </summary>
        private bool _enableElementOffset;

        /// <summary>
        /// Частное значение угла отступа.
        /// </summary>
        private double _angle;

        /// <summary>
        /// Частное значение расстояния перемещения мыши за весь раз.
        /// </summary>
        private double _totalDistance;

        /// <summary>
        /// Частное значение дельты колёсика мыши.
        /// </summary>
        private int _mouseWheelDelta;

        /// <summary>
        /// Частное значение времени начала перемещения.
        /// </summary>
        private DateTime _startTime;

        /// <summary>
        /// Частное значение смещения по оси X.
        /// </summary>
        private double _startOffsetX;

        /// <summary>
        /// Частное значение смещения по оси Y.
        /// </summary>
        private double _startOffsetY;

        /// <summary>
        /// Частное значение полного изменения смещения.
        /// </summary>
        private double _change;

        /// <summary>
        /// Частное значение, задано ли расстояние уже в единицах смещения.
        /// </summary>
        private bool _changeInOffsetUnits;

        /// <summary>
        /// Геттер и сеттер свойства FramesPerSecondProperty.
        /// </summary>
        public int FramesPerSecond
        {
            get { return (int)GetValue(FramesPerSecondProperty); }
            set { SetValue(FramesPerSecondProperty, value); }
        }

        /// <summary>
        /// Геттер и сеттер свойства MinimumForDragProperty.
        /// </summary>
        public int MinimumForDrag
        {
            get { return (int)GetValue(MinimumForDragProperty); }
            set { SetValue(MinimumForDragProperty, value); }
        }

        /// <summary>
        /// Геттер и сеттер свойства ScrollDurationProperty.
        /// </summary>
        public int ScrollDuration
        {
            get { return (int)GetValue(ScrollDurationProperty); }
            set { SetValue(ScrollDurationProperty, value); }
        }

        /// <summary>
        /// Геттер и сеттер свойства IsDraggingProperty.
        /// </summary>
        public bool IsDragging
        {
            get { return (bool)GetValue(IsDraggingProperty); }
            set { SetValue(IsDraggingProperty, value); }
        }

        /// <summary>
        /// Геттер и сеттер свойства IsStaticProperty.
        /// </summary>
        public bool IsStatic
        {
            get { return (bool)GetValue(IsStaticProperty); }
            set { SetValue(IsStaticProperty, value); }
        }

        /// <summary>
        /// Метод совершения приращения отсупов с точки в точку с учётом кадровой частоты.
        /// </summary>
        public void ScrollToOffsetSmoothly(double offsetX, double offsetY)
        {
            // Straight-line distance from the current offset to the target, used as the glide
            // length. Its direction is kept in _angle.
            _totalDistance = Math.Sqrt(Math.Pow(HorizontalOffset - offsetX, 2) + Math.Pow(VerticalOffset - offsetY, 2));
            _angle = Math.Atan2(offsetY - VerticalOffset, offsetX - HorizontalOffset);
            _lastTime = DateTime.UtcNow;

            // write=false clears any accumulated wheel state, so this glide replaces a wheel
            // glide.
            _changeInOffsetUnits = true;
            Scroll(false);
            _changeInOffsetUnits = false;
        }

        /// <summary>
        /// Метод эмулирования колёсика мыши.
        /// </summary>
        public void EmulateMouseWheel(MouseWheelEventArgs e)
        {
            OnMouseWheel(e);
        }

        /// <summary>
        /// Переопределённый метод применения компоновки.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _contentPresenter = (ScrollContentPresenter) GetTemplateChild("PART_ScrollContentPresenter");
            
            Subscribe();

            // StopScroll is static, so each loaded instance is added to its invocation list.
            // Unsubscribing on Unload takes the instance off the list.
            Loaded += (sender, args) => SubscribeEvents();
            Unloaded += (sender, args) => UnsubscribeEvents();
        }

        /// <summary>
        /// Частный метод подписки на события.
        /// </summary>
        private void Subscribe()
        {
            if (_contentPresenter == null)
            {
                return;
            }

            // The choice between preview (tunnelling) and bubbling handlers is read once, when the
            // template is applied. Changing the attached property later does not re-subscribe.
            if (GetIsPreviewMouseEnabled(this) == false)
            {
                _contentPresenter.MouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                _contentPresenter.MouseMove += OnPreviewMouseMove;
            }
            else
            {
                _contentPresenter.PreviewMouseLeftButtonDown += OnPreviewMouseLeftButtonDown;
                _contentPresenter.PreviewMouseMove += OnPreviewMouseMove;
            }

            _contentPresenter.PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
            _contentPresenter.LostMouseCapture += OnLostMouseCapture;
            _contentPresenter.PreviewGiveFeedback += OnPreviewGiveFeedback;
            _contentPresenter.PreviewQueryContinueDrag += OnPreviewQueryContinueDrag;
        }

        /// <summary>
        /// Метод немного изменения смещения.
        /// </summary>
        /// <param name="t">Значение текущего смещения.</param>
        /// <param name="b">Начальное значение смещения.</param>
        /// <param name="c">Конечно значение смещения.</param>
        /// <param name="d">Кадровая частота.</param>
        private static double SimpeEasing(double t, double b, double c, double d)
        {
            t /= d;
            // Quadratic ease-out. t is the elapsed time, normalised by d to the range 0..1. The
            // result goes from b at t=0 to b+c at t=d, and it slows toward the end. For example,
            // with d=600 and c=200, t=300 gives 0.5, and the result is b + 200·0.75 = b+150.
            return (-c) * t * (t - 2) + b;
        }

        /// <summary>
        /// Метод обратного немного изменения смещения.
        /// </summary>
        /// <param name="t">Значение текущего смещения.</param>
        /// <param name="b">Начальное значение смещения.</param>
        /// <param name="pos">Позиция.</param>
        /// <param name="d">Кадровая частота.</param>
        private static double ReverseEasingFunction(double t, double b, double pos, double d)
        {
            t /= d;
            // Inverse of SimpeEasing: it solves for c, the total change that would have moved pos
            // in t ms. For example, pos=10 after 60 ms of 600 gives t=0.1 and t(t-2)=-0.19, so the
            // result is about 52.6. At t=0 the divisor is zero, which gives ±Infinity, or NaN when
            // pos is also zero.
            return (b - pos)/(t*(t - 2));
        }

        /// <summary>
        /// Переопределённый метод обработки события прокрутки колёсика мыши.
        /// </summary>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            if (GetIsPreviewMouseEnabled(this) == false)
            {
                ScrollWheel(e);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Переопределённый метод обработки предварительного события прокрутки колёсика мыши.
        /// </summary>
        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            if (GetIsPreviewMouseEnabled(this))
            {
                ScrollWheel(e);
            }
        }

        /// <summary>
        /// Метод обработки прокрутки колёсика мыши для приращения смещения. 
        /// </summary>
        /// <param name="e">Экземпляр MouseWheelEventArgs.</param>
        private void ScrollWheel(MouseWheelEventArgs e)
        {
            if (e.Delta > 0)
            {
                // A reversal of wheel direction resets the accumulated count, so the new glide
                // does not inherit distance from the opposite direction.
                if (_mouseWheelDelta < 0)
                {
                    StopTimer(false);
                }
                // Atan2(-1, 0) is -π/2: cos is 0 and sin is -1, so a positive delta moves the
                // vertical offset up and leaves the horizontal one alone.
                _angle = Math.Atan2(-1, 0);
            }
            else
            {
                if (_mouseWheelDelta > 0)
                {
                    StopTimer(false);
                }
                // Atan2(1, 0) is π/2, so the vertical offset moves down.
                _angle = Math.Atan2(1, 0);
            }

            _mouseWheelDelta = e.Delta;

            if (_mouseWheelScrollActive)
            {
                _mouseWheelScrollCount++;
            }
            else
            {
                _mouseWheelScrollActive = true;
                _mouseWheelScrollCount = 1;
            }

            // Each wheel notch adds 80 to the glide. The count accumulates while a wheel glide is
            // active, so three quick notches give 240.
            const double step = Begin + 80;
            double endBy = step * _mouseWheelScrollCount;

            // The distance comes down to endBy, because the first term is always zero.
            _totalDistance = Math.Sqrt(Math.Pow(Begin - Begin, 2) + Math.Pow(endBy, 2));
            _lastTime = DateTime.UtcNow;

            // write=true keeps _mouseWheelScrollActive and the count, so the next notch extends
            // this glide.
            Scroll(true);
        }

        /// <summary>
        /// Метод обработки события нажатия левой кнопкой мыши.
        /// </summary>
        private void OnPreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Double and further clicks do not start a drag, so they pass to the content
            // unchanged.
            if (e.ClickCount > 1)
            {
                return;
            }

            _dragAllowed = true;
            _lastMousePosition = e.GetPosition(_contentPresenter);
            _firstMousePosition = _lastMousePosition;

            // A press stops any running glide, so the content halts under the cursor.
            StopTimer(false);
        }

        /// <summary>
        /// Метод обработки события перемещении мыши.
        /// </summary>
        private void OnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_dragAllowed == false)
            {
                return;
            }

            var point = e.GetPosition(_contentPresenter);

            // Until the threshold is passed, moves are only measured. Below MinimumForDrag nothing
            // scrolls and the mouse is not captured, so plain clicks still reach child elements.
            if (_dragAllowedByPixelLimit == false)
            {
                var allow = false;

                // Only the axes whose handling is enabled count toward the threshold. By default
                // that is vertical only.
                if (GetHorizontalMouseHandleIsEnabled(this))
                {
                    if (Math.Abs(_firstMousePosition.X - point.X) >= MinimumForDrag)
                    {
                        allow = true;
                    }
                }

                if (GetVerticalMouseHandleIsEnabled(this))
                {
                    if (Math.Abs(_firstMousePosition.Y - point.Y) >= MinimumForDrag)
                    {
                        allow = true;
                    }
                }

                if (allow)
                {
                    // Capture is taken only once the threshold is crossed. Moves and the release
                    // then come here even if the pointer leaves the control.
                    _contentPresenter.CaptureMouse();
                    _dragAllowedByPixelLimit = true;

                    // The closed-hand cursor and IsDragging are set only when a scroll bar is
                    // visible. Otherwise the drag is still tracked but not shown as dragging.
                    if ((ComputedVerticalScrollBarVisibility == Visibility.Visible) || (ComputedHorizontalScrollBarVisibility == Visibility.Visible))
                    {
                        _contentPresenter.Cursor = Theme.Cursors.ClosedHand;
                        IsDragging = true;
                    }
                }
                else
                {
                    return;
                }
            }

            double changeY = point.Y - _lastMousePosition.Y;
            double changeX = point.X - _lastMousePosition.X;

            if (CanContentScroll)
            {
                // With logical scrolling, the offsets count items, not pixels. The mouse delta is
                // divided by how many pixels one offset unit covers on each axis.
                changeY /= _contentPresenter.ActualHeight/ViewportHeight;
                changeX /= _contentPresenter.ActualWidth/ViewportWidth;
            }

            // The offset moves against the pointer, so the content follows the mouse.
            ScrollToVerticalOffset(VerticalOffset - changeY);
            ScrollToHorizontalOffset(HorizontalOffset - changeX);

            double distance = Math.Sqrt(Math.Pow(_lastMousePosition.X - point.X, 2) + Math.Pow(_lastMousePosition.Y - point.Y, 2));

            // Turns the last mouse step and the time since the previous step into the full glide
            // distance. A later Scroll(false) can then carry on the motion as inertia.
            _totalDistance = ReverseEasingFunction(DateTime.UtcNow.Subtract(_lastTime).TotalMilliseconds, 0, distance, ScrollDuration);
            // The angle points from the new position back to the previous one, which matches the
            // direction the offsets were just moved.
            _angle = Math.Atan2(_lastMousePosition.Y - point.Y, _lastMousePosition.X - point.X);
            _lastMousePosition = point;
            _lastTime = DateTime.UtcNow;
        }

        /// <summary>
        /// Метод обработки события отпускания левой кнопки мыши.
        /// </summary>
        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // A release without a drag clears _enableElementOffset.
            if (_dragAllowedByPixelLimit == false && _enableElementOffset)
            {
                _enableElementOffset = false;
            }

            // After a real drag the release is marked handled, so content does not treat it as a
            // click.
            if (_dragAllowed && _dragAllowedByPixelLimit)
            {
                e.Handled = true;
            }

            _dragAllowed = false;
            _dragAllowedByPixelLimit = false;

            // Inertia runs only if the mouse moved within the last 100 ms. A drag that paused
            // before release stops in place.
            if (DateTime.UtcNow.Subtract(_lastTime).TotalMilliseconds < 100)
            {
                Scroll(false);
            }

            // Capture, cursor and IsDragging are reset on every release, after the inertia is
            // started.
            _contentPresenter.ReleaseMouseCapture();
            _contentPresenter.Cursor = null;
            IsDragging = false;
        }

        /// <summary>
        /// Метод обработки события потери мыши.
        /// </summary>
        private void OnLostMouseCapture(object sender, MouseEventArgs e)
        {
            // Only an active drag is cancelled. IntermidiateCancel clears the flags before it
            // releases capture, so the LostMouseCapture raised by that release does nothing more.
            if (_dragAllowedByPixelLimit)
            {
                IntermidiateCancel();
            }
        }

        /// <summary>
        /// Метод обработки события OnPreviewGiveFeedback.
        /// </summary>
        private void OnPreviewGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // A drag-and-drop started by the content ends this control's own drag, so the two do
            // not move the view at once.
            IntermidiateCancel();
        }

        /// <summary>
        /// Метод обработки события OnPreviewQueryContinueDrag.
        /// </summary>
        private void OnPreviewQueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            IntermidiateCancel();
        }

        /// <summary>
        /// Частный метод для прокрутки содержимого.
        /// </summary>
        /// <param name="write">Записывать ли текущие событие колёсика мыши.</param>
        private void Scroll(bool write)
        {
            // Detaching first means the frame handler is attached at most once, even when Scroll
            // is called while a glide is running. write=true keeps the wheel counters so rapid
            // notches add up.
            StopTimer(write);

            _change = _totalDistance - Begin;

            if (CanContentScroll && _changeInOffsetUnits == false)
            {
                // Logical (item) scrolling converts the pixel distance into offset units by the
                // pixel-per-unit ratio of each axis.
                double changeX = _change*Math.Cos(_angle)/(_contentPresenter.ActualWidth/ViewportWidth);
                double changeY = _change*Math.Sin(_angle)/(_contentPresenter.ActualHeight/ViewportHeight);
                _change = Math.Sqrt(changeX*changeX + changeY*changeY);
                _angle = Math.Atan2(changeY, changeX);
            }

            _startTime = DateTime.UtcNow;

            // A NaN or infinite distance, for example from a zero-time step, starts no animation.
            // _startTime has already been reset, but no frame handler is attached.
            if(double.IsNaN(_change) || double.IsInfinity(_change))
            {
                return;
            }

            _startOffsetX = HorizontalOffset;
            _startOffsetY = VerticalOffset;

            CompositionTargetEx.FrameUpdating += CompositionTargetExOnFrameUpdating;
        }

        /// <summary>
        /// Метод обработки события обновления полотна.
        /// </summary>
        private void CompositionTargetExOnFrameUpdating(object sender, RenderingEventArgs e)
        {
            double time = DateTime.UtcNow.Subtract(_startTime).TotalMilliseconds;

            // At or after ScrollDuration the glide ends. The frame handler is removed and the
            // wheel state is reset.
            if (time >= ScrollDuration)
            {
                StopTimer(false);
                return;
            }

            double distance = SimpeEasing(time, Begin, _change, ScrollDuration);

            // Splits the eased distance into X and Y along _angle.
            double offsetColumn = distance*Math.Cos(_angle);
            double offsetY = distance*Math.Sin(_angle);

            // The two offset changes of one frame are made between BeginInit and EndInit.
            BeginInit();

            // Offsets are clamped to no less than zero, so a glide past the start stops at the
            // edge.
            double scrollX = Math.Max(Begin, _startOffsetX + offsetColumn);
            double scrollY = Math.Max(Begin, _startOffsetY + offsetY);

            if (scrollX >= Begin)
            {
                ScrollToHorizontalOffset(scrollX);
            }

            if (scrollY >= Begin)
            {
                ScrollToVerticalOffset(scrollY);
            }

            EndInit();
        }

        /// <summary>
        /// Метод обработки события остановки скроллинга.
        /// </summary>
        private void OnStopScroll(object sender, EventArgs e)
        {
            IntermidiateCancel();
        }

        /// <summary>
        /// Метод подписки на событие остановки скроллинга.
        /// </summary>
        private void SubscribeEvents()
        {
            StopScroll += OnStopScroll;
        }

        /// <summary>
        /// Метод отписки от события остановки скроллинга.
        /// </summary>
        private void UnsubscribeEvents()
        {
            StopScroll -= OnStopScroll;
        }

        /// <summary>
        /// Метод остановки элемента управления.
        /// </summary>
        /// <param name="write">Записывать ли текущие событие колёсика мыши.</param>
        private void StopTimer(bool write)
        {
            CompositionTargetEx.FrameUpdating -= CompositionTargetExOnFrameUpdating;

            // write=false resets the wheel counters, so the next notch starts a fresh accumulation
            // from 80.
            if (write == false)
            {
                _mouseWheelScrollActive = false;
                _mouseWheelScrollCount = 0;
                _mouseWheelDelta = 0;
            }
        }

        /// <summary>
        /// Метод отмены операции.
        /// </summary>
        private void IntermidiateCancel()
        {
            _dragAllowed = false;
            _dragAllowedByPixelLimit = false;
            _contentPresenter.ReleaseMouseCapture();
            _contentPresenter.Cursor = null;
            IsDragging = false;
        }

        /// <summary>
        /// Обработчик остановки скроллинга.
        /// </summary>
        private static EventHandler StopScroll { get; set; }

        /// <summary>
        /// Метод создания события для остановки скроллинга.
        /// </summary>
        public static void OnStopScroll()
        {
            // The event is static, so one call cancels the drag on every loaded ScrollBox.
            StopScroll?.Invoke(null, EventArgs.Empty);
        }
    }
}
