/*
 * Lets the user resize the two grid columns or rows on either side of this splitter by dragging
 * it. A live preview band is drawn in a separate borderless window, and the new size is applied
 * only when the button is released. A left press records the neighbouring definitions. The first
 * permitted mouse move opens the preview window and installs a global low-level mouse hook, and
 * each hooked move clamps the offset and repositions the preview. Releasing removes the hook,
 * closes the preview, rewrites the neighbours' sizes from the accumulated _delta and raises the
 * resize events.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using GarsaVik.Client.LayoutControls.Libraries;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.Drag;

namespace GarsaVik.Client.LayoutControls.Controls.ExtendedGrid
{
    public sealed class ExtendedGridSplitter : DragBase, IDisposable
    {
        #region Dependency Properties

        public static readonly DependencyProperty MovingDirectionProperty = DependencyProperty.Register("MovingDirection", typeof(Dock), typeof(DragBase), new PropertyMetadata(Dock.Left));


        public Dock MovingDirection
        {
            get { return (Dock)GetValue(MovingDirectionProperty); }
            set { SetValue(MovingDirectionProperty, value); }
        }

        /// <summary>
        /// Direction the rows/columns this GridSplitter is located in are splitted.
        /// </summary>
        public static readonly DependencyProperty ResizeDirectionProperty =
            DependencyProperty.Register("ResizeDirection", typeof(Orientation), typeof(ExtendedGridSplitter), new PropertyMetadata(Orientation.Horizontal, ResizeDirectionPropertyChangedCallback));


        /// <summary>
        /// Direction the rows/columns this GridSplitter is located in are splitted.
        /// </summary>
        public Orientation ResizeDirection
        {
            // Horizontal means the splitter sits between columns and resizes them; Vertical means
            // it sits between rows.
            get { return (Orientation)GetValue(ResizeDirectionProperty); }
            set { SetValue(ResizeDirectionProperty, value); }
        }
        #endregion

        #region Private members

        /// <summary>
        /// Parent grid, set in OnApplyTemplate; every definition lookup indexes into it, so it must
        /// be set before any mouse interaction.
        /// </summary>
        private Grid _grid;
        /// <summary>
        /// Holds the hook delegate in a field so it stays referenced, and is not garbage collected,
        /// while the native hook can still call it.
        /// </summary>
        private NativeMethods.LowLevelMouseProc _mouseProc;
        /// <summary>
        /// The preview window exists only during a drag; EndResize closes it, sets it back to null
        /// and uses null as its early-exit guard.
        /// </summary>
        private Window _aborner;
        /// <summary>
        /// Native handle of the preview window, the target of every SetWindowPos call in
        /// MovePreviewWindow.
        /// </summary>
        private IntPtr _adornerHandle;
        /// <summary>
        /// Handle returned by SetWindowsHookEx, passed on to CallNextHookEx and
        /// UnhookWindowsHookEx.
        /// </summary>
        private IntPtr _hookHandle;
        /// <summary>
        /// Screen position of the splitter's outer top-left corner, margin included, at drag start;
        /// the preview is anchored here and each move is measured from it.
        /// </summary>
        private Libraries.NativeMethods.POINT _startPosition;
        /// <summary>
        /// Signed, clamped offset in screen units from the start position; negative means toward
        /// the previous column or row. Reset on press and applied on release.
        /// </summary>
        private int _delta;
        /// <summary>
        /// Neighbours captured on press; only the pair matching ResizeDirection is assigned, and
        /// EndResize reads only that pair.
        /// </summary>
        private ColumnDefinition _prevColumn;
        private ColumnDefinition _nextColumn;
        private RowDefinition _prevRow;
        private RowDefinition _nextRow;
        /// <summary>
        /// Makes StartResize run once per drag; cleared as the last step of EndResize.
        /// </summary>
        private bool _isResizing;

        /// <summary>
        /// Shared preview background; its stops are rebuilt on each StartResize and its direction
        /// is flipped on each hooked move.
        /// </summary>
        private readonly LinearGradientBrush _previewBrush = new LinearGradientBrush();
        /// <summary>
        /// Set by OnSplitterMouseEnter; when false, a left press does nothing, so no drag can
        /// begin.
        /// </summary>
        private bool _isResizeEnabled = true;

        static ExtendedGridSplitter()
        {
            // Makes the control pick up the default style keyed to its own type rather than to
            // DragBase's.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ExtendedGridSplitter), new FrameworkPropertyMetadata(typeof(ExtendedGridSplitter)));
        }
        #endregion

        #region Ctors

        /// <summary>
        /// Shows the splitter or collapses it.
        /// </summary>
        public new bool IsVisible { get { return base.IsVisible; } set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; } }

        public ExtendedGridSplitter()
            : base(false)
        {
            MouseEnter += OnSplitterMouseEnter;
            // The change callback fires only when ResizeDirection changes, so the initial default
            // is copied into MoveDirection here.
            MoveDirection = ResizeDirection == Orientation.Horizontal ? MoveDirection.Horizontal : MoveDirection.Vertical;
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns the definition just before the splitter on the resize axis. The `as` cast yields
        /// null for plain definitions, so they never block resizing. Indexing throws if _grid is
        /// unset or the splitter is at index 0.
        /// </summary>
        private ExtendedGridDefinition PrevCell
        {
            get
            {
                #region Preconditions
                #endregion

                if (ResizeDirection == Orientation.Horizontal)
                    return _grid.ColumnDefinitions[Grid.GetColumn(this) - 1] as ExtendedGridDefinition;
                else
                    return _grid.RowDefinitions[Grid.GetRow(this) - 1] as ExtendedGridDefinition;
            }
        }
        /// <summary>
        /// Mirror of PrevCell for the definition just after the splitter; indexing throws if the
        /// splitter is in the last column or row.
        /// </summary>
        private ExtendedGridDefinition NextCell
        {
            get
            {
                #region Preconditions
                #endregion

                if (ResizeDirection == Orientation.Horizontal)
                    return _grid.ColumnDefinitions[Grid.GetColumn(this) + 1] as ExtendedGridDefinition;
                else
                    return _grid.RowDefinitions[Grid.GetRow(this) + 1] as ExtendedGridDefinition;
            }
        }

        /// <summary>
        /// Created once on first use and then reused for every hook installation.
        /// </summary>
        private NativeMethods.LowLevelMouseProc CurrentMouseProc => _mouseProc ?? (_mouseProc = MouseHookCallback);
        #endregion

        #region Events
        /// <summary>
        /// This event occurs after this splitter has been selected to resize grid, but before resizing.
        /// </summary>
        public event EventHandler BeforeResize;

        /// <summary>
        /// This event occurs after the user has resized the grid splitter and the grid has been updated.
        /// </summary>
        public event EventHandler AfterResize;

        /// <summary>
        /// This event occurs after this grid has finished resizing.
        /// </summary>
        public event EventHandler ResizeCompleted;
        #endregion

        #region Overrides
        /// <summary>
        /// When overriden in a derived class, is invoked whenever application code or internal processes (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate" />. In simplest terms, this means the method is called just before a UI element displays in an application. For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // Only the logical Parent is checked, so the splitter must be a direct child of the
            // Grid.
            _grid = Parent as Grid;

            if (_grid == null)
            {
                throw new InvalidOperationException("ExtendedGridSplitter must be used inside of a Grid");
            }
        }

        protected override void OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            #region Preconditions
            if (!_isResizeEnabled) return;
            // A double click's second press is ignored, so it neither re-captures definitions nor
            // resets _delta.
            if (e.ClickCount > 1) return;
            #endregion

            base.OnMouseLeftButtonDown(sender, e);
            // Runs after the base handler, capturing the two neighbours and zeroing _delta for the
            // coming drag.
            InitializeDefinitions();
        }

        protected override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            #region Preconditions
            // The drag-permission checks come from DragBase and are evaluated after its own move
            // handling.
            if (!IsDragAllowed || !DragAllowedByPixelLimit) return;
            #endregion
            // Later moves also arrive here, but StartResize returns at once; from then on the
            // preview follows the hook instead.
            StartResize();
        }

        protected override void OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(sender, e);
            // Runs on every release, even without a drag; then it only removes any hook and
            // returns, because no preview window exists.
            EndResize();
        }
        #endregion

        #region private helper methods

        private void InitializeDefinitions()
        {
            #region Preconditions
            #endregion

            _delta = 0;

            // The two branches differ only in axis; an index of 0 or the last index fails when the
            // neighbours are looked up.
            if (ResizeDirection == Orientation.Horizontal)
            {
                var index = Grid.GetColumn(this);
                _prevColumn = _grid.ColumnDefinitions[index - 1];
                _nextColumn = _grid.ColumnDefinitions[index + 1];
                #region Preconditions
                if (index == 0) throw new InvalidOperationException("Cannot put GridSplitter in column 0");
                if (index + 1 >= _grid.ColumnDefinitions.Count) throw new InvalidOperationException("Cannot put GridSplitter in last column");
                #endregion
            }
            else
            {
                var index = Grid.GetRow(this);
                _prevRow = _grid.RowDefinitions[index - 1];
                _nextRow = _grid.RowDefinitions[index + 1];
                #region Preconditions
                if (index == 0) throw new InvalidOperationException("Cannot put GridSplitter in column 0");
                if (index + 1 >= _grid.RowDefinitions.Count) throw new InvalidOperationException("Cannot put GridSplitter in last column");
                #endregion
            }
        }

        private void StartResize()
        {
            #region Preconditions
            if (_isResizing) return;
            #endregion
            _isResizing = true;

            // Raised before the preview exists, so handlers see the grid in its pre-drag state.
            if (BeforeResize != null)
                BeforeResize(this, EventArgs.Empty);

            _previewBrush.GradientStops.Clear();
            // Both colours come from application resources keyed on ColorScheme. A missing key
            // leaves out that gradient stop, so with both missing the brush has no stops.
            var startColor = Application.Current.TryFindResource(new ComponentResourceKey(typeof(ColorScheme), "ResizePreviewStartColor"));
            if (startColor != null)
            {
                _previewBrush.GradientStops.Add(new GradientStop((Color)startColor, 0.0));
            }
            var endColor = Application.Current.TryFindResource(new ComponentResourceKey(typeof(ColorScheme), "ResizePreviewEndColor"));
            if (endColor != null)
            {
                _previewBrush.GradientStops.Add(new GradientStop((Color)endColor, 1.0));
            }

            var mousePosition = Mouse.GetPosition(this);
            var cursor = new Libraries.NativeMethods.POINT();
            Libraries.NativeMethods.GetCursorPos(out cursor);
            // The cursor is in screen coordinates; subtracting the cursor's scaled offset inside
            // the splitter, and then the scaled left margin, gives the screen x of the splitter's
            // outer left edge.
            var left = cursor.x - mousePosition.X / CommonHelper.DpiXScale;
            var startX = (int)(left - Margin.Left / CommonHelper.DpiXScale);
            var top = cursor.y - mousePosition.Y / CommonHelper.DpiYScale;
            _startPosition = new Libraries.NativeMethods.POINT(startX, (int)(top - Margin.Top / CommonHelper.DpiYScale));
            Libraries.NativeMethods.POINT previewSize;
            // The band has full splitter thickness (size plus both margins) across the splitter
            // and zero length along the move axis until the first hooked move sets it.
            if (ResizeDirection == Orientation.Vertical)
            {
                previewSize = new Libraries.NativeMethods.POINT((int)(ActualWidth + Margin.Left + Margin.Right), 0);
            }
            else
            {
                previewSize = new Libraries.NativeMethods.POINT(0, (int)(ActualHeight + Margin.Top + Margin.Bottom));
            }
            MovePreviewWindow(_startPosition, previewSize);

            var previewWindow = new Window();
            previewWindow.AllowsTransparency = true;
            previewWindow.WindowStyle = WindowStyle.None;
            previewWindow.IsHitTestVisible = false;
            previewWindow.ShowInTaskbar = false;
            previewWindow.ResizeMode = ResizeMode.NoResize;
            // Zero size until SetWindowPos sizes it, so nothing shows before the first move.
            previewWindow.Width = 0.0;
            previewWindow.Height = 0.0;
            previewWindow.Background = _previewBrush;

            _aborner = previewWindow;
            // Subscribed before Show, because the window's native handle is created during Show
            // and the handler must see it.
            _aborner.SourceInitialized += AbornerOnSourceInitialized;
            _aborner.Show();

            // Comes after Show because InstallMouseHook reads the preview window's handle.
            InstallMouseHook();
        }

        private void EndResize()
        {
            // Unhooking first stops further moves from changing _delta or the preview while the
            // sizes are being applied.
            RemoveMouseHook();

            if (_aborner == null) return;
            _aborner.Close();
            _aborner = null;

            if (ResizeDirection == Orientation.Horizontal)
            {
                if (_nextColumn != null && _prevColumn != null)
                {
                    // Absolute sizes are rewritten from the current actual width. delta*DpiXScale
                    // is in the same units as ActualWidth, as the comparisons in LimitColumnDelta
                    // show. If only one side is absolute, only that side is changed.
                    if (_prevColumn.Width.IsAbsolute)
                    {
                        _prevColumn.Width = new GridLength(Math.Max(0.0, _prevColumn.ActualWidth + _delta * CommonHelper.DpiXScale));
                    }

                    if (_nextColumn.Width.IsAbsolute)
                    {
                        _nextColumn.Width = new GridLength(Math.Max(0.0, _nextColumn.ActualWidth - _delta * CommonHelper.DpiXScale));
                    }

                    // Both star: actual widths are converted back to star weights. Example:
                    // columns 1*,1*,2* with widths 100,100,200 give factor 4/400=0.01. A scaled
                    // delta of 50 yields 1.5* and 0.5*, keeping the star total at 4.
                    if (_nextColumn.Width.IsStar && _prevColumn.Width.IsStar)
                    {
                        var star = _grid.ColumnDefinitions.Where(r => r.Width.IsStar).ToArray();
                        var sum = star.Sum(r => r.ActualWidth);
                        var actual = star.Sum(r => r.Width.Value);

                        var factor = actual / sum;

                        double prevWidthAsStar;
                        double nextWidthAsStar;
                        if (_delta < 0)
                        {
                            prevWidthAsStar = (_prevColumn.ActualWidth + _delta * CommonHelper.DpiXScale) * factor;
                            nextWidthAsStar = (_nextColumn.ActualWidth - _delta * CommonHelper.DpiXScale) * factor;
                        }
                        else
                        {
                            prevWidthAsStar = (_prevColumn.ActualWidth + _delta * CommonHelper.DpiXScale) * factor;
                            nextWidthAsStar = (_nextColumn.ActualWidth - _delta * CommonHelper.DpiXScale) * factor;
                        }

                        _prevColumn.Width = new GridLength(Math.Max(0, prevWidthAsStar), GridUnitType.Star);
                        _nextColumn.Width = new GridLength(Math.Max(0, nextWidthAsStar), GridUnitType.Star);
                    }
                }

            }
            else
            {
                // Same rules as the column branch, using heights and DpiYScale.
                if (_nextRow != null && _prevRow != null)
                {
                    if (_prevRow.Height.IsAbsolute)
                    {
                        _prevRow.Height = new GridLength(Math.Max(0.0, _prevRow.ActualHeight + _delta * CommonHelper.DpiYScale));
                    }

                    if (_nextRow.Height.IsAbsolute)
                    {
                        _nextRow.Height = new GridLength(Math.Max(0.0, _nextRow.ActualHeight - _delta * CommonHelper.DpiYScale));
                    }

                    if (_nextRow.Height.IsStar && _prevRow.Height.IsStar)
                    {
                        var star = _grid.RowDefinitions.Where(r => r.Height.IsStar).ToArray();
                        var sum = star.Sum(r => r.ActualHeight);
                        var actual = star.Sum(r => r.Height.Value);

                        var factor = actual / sum;

                        double prevHeightAsStar;
                        double nextHeightAsStar;
                        if (_delta < 0)
                        {
                            prevHeightAsStar = (_prevRow.ActualHeight + _delta * CommonHelper.DpiYScale) * factor;
                            nextHeightAsStar = (_nextRow.ActualHeight - _delta * CommonHelper.DpiYScale) * factor;
                        }
                        else
                        {
                            prevHeightAsStar = (_prevRow.ActualHeight + _delta * CommonHelper.DpiYScale) * factor;
                            nextHeightAsStar = (_nextRow.ActualHeight - _delta * CommonHelper.DpiYScale) * factor;
                        }

                        _prevRow.Height = new GridLength(Math.Max(0, prevHeightAsStar), GridUnitType.Star);
                        _nextRow.Height = new GridLength(Math.Max(0, nextHeightAsStar), GridUnitType.Star);
                    }
                }

            }

            var extendedGrid = Parent as ExtendedGrid;
            if (extendedGrid != null)
            {
                // Runs only when the parent is an ExtendedGrid, after the new sizes are set.
                extendedGrid.ResolveAddin(this);
            }

            // AfterResize is raised before ResizeCompleted, and both come after the grid has been
            // updated.
            if (AfterResize != null)
                AfterResize(this, EventArgs.Empty);

            if (ResizeCompleted != null)
                ResizeCompleted(this, EventArgs.Empty);

            // Cleared last, so the next drag's StartResize can run again.
            _isResizing = false;
        }

        /// <summary>
        /// offset.x is a non-negative distance in screen units. It is clamped so the shrinking
        /// column stays at or above MinWidth, the growing one stays at or below MaxWidth, and the
        /// shrinking one does not go below zero. Example at scale 1: width 120, MinWidth 20, offset
        /// 150 becomes 100. The casts truncate toward zero.
        /// </summary>
        private static void LimitColumnDelta(ref Libraries.NativeMethods.POINT offset, ColumnDefinition shrinkingColumn, ColumnDefinition growingColumn)
        {
            if (offset.x * CommonHelper.DpiXScale > shrinkingColumn.ActualWidth - shrinkingColumn.MinWidth)
            {
                offset.x = (int)((shrinkingColumn.ActualWidth - shrinkingColumn.MinWidth) / CommonHelper.DpiXScale);
            }
            if (offset.x * CommonHelper.DpiXScale > growingColumn.MaxWidth - growingColumn.ActualWidth)
            {
                offset.x = (int)((growingColumn.MaxWidth - growingColumn.ActualWidth) / CommonHelper.DpiXScale);
            }
            if (offset.x * CommonHelper.DpiXScale > shrinkingColumn.ActualWidth)
            {
                offset.x = (int)(shrinkingColumn.ActualWidth / CommonHelper.DpiXScale);
            }
        }

        /// <summary>
        /// Row counterpart of LimitColumnDelta, applying the same three clamps to offset.y with
        /// heights and DpiYScale.
        /// </summary>
        private void LimitRowDelta(ref Libraries.NativeMethods.POINT offset, RowDefinition shrinkingRow, RowDefinition growingRow)
        {
            if (offset.y * CommonHelper.DpiYScale > shrinkingRow.ActualHeight - shrinkingRow.MinHeight)
            {
                offset.y = (int)((shrinkingRow.ActualHeight - shrinkingRow.MinHeight) / CommonHelper.DpiYScale);
            }
            if (offset.y * CommonHelper.DpiYScale > growingRow.MaxHeight - growingRow.ActualHeight)
            {
                offset.y = (int)((growingRow.MaxHeight - growingRow.ActualHeight) / CommonHelper.DpiYScale);
            }
            if (offset.y * CommonHelper.DpiYScale > shrinkingRow.ActualHeight)
            {
                offset.y = (int)(shrinkingRow.ActualHeight / CommonHelper.DpiYScale);
            }
        }

        private void UpdatePreview(Libraries.NativeMethods.POINT position)
        {
            if (!IsDragAllowed) return;

            Libraries.NativeMethods.POINT padding;
            if (ResizeDirection == Orientation.Horizontal)
            {
                // The preview is locked to the start row of pixels; only x follows the cursor.
                position.y = _startPosition.y;
                padding = new Libraries.NativeMethods.POINT(0, (int)(ActualHeight + Margin.Top + Margin.Bottom));
                // Moving left shrinks the previous column. Example at scale 1: start 500, cursor
                // 430, previous column width 100 with MinWidth 40. Padding 70 is clamped to 60,
                // the preview spans 440 to 500 and _delta becomes -60.
                if (position.x < _startPosition.x)
                {
                    padding.x = _startPosition.x - position.x;
                    LimitColumnDelta(ref padding, _prevColumn, _nextColumn);
                    position.x = (_startPosition.x - padding.x);
                    _delta = -padding.x;
                    // In both directions the gradient runs from the start colour at the cursor
                    // side to the end colour at the original splitter position.
                    _previewBrush.StartPoint = new Point(0, 0.5);
                    _previewBrush.EndPoint = new Point(1, 0.5);

                }
                else
                {
                    // Moving right keeps the preview's left edge at the start and widens it by the
                    // clamped distance, with the next column shrinking.
                    padding.x = position.x - _startPosition.x;
                    position.x = _startPosition.x;
                    LimitColumnDelta(ref padding, _nextColumn, _prevColumn);
                    _delta = padding.x;
                    _previewBrush.StartPoint = new Point(1, 0.5);
                    _previewBrush.EndPoint = new Point(0, 0.5);
                }

                // Only the band's thickness is rescaled; the length along the move axis stays in
                // screen units.
                padding.y = (int)(padding.y / CommonHelper.DpiYScale);
            }
            else
            {
                position.x = _startPosition.x;
                padding = new Libraries.NativeMethods.POINT((int)(ActualWidth + Margin.Left + Margin.Right), 0);
                if (position.y < _startPosition.y)
                {
                    padding.y = _startPosition.y - position.y;
                    LimitRowDelta(ref padding, _prevRow, _nextRow);
                    position.y = (_startPosition.y - padding.y);
                    _delta = -padding.y;
                    _previewBrush.StartPoint = new Point(0.5, 0);
                    _previewBrush.EndPoint = new Point(0.5, 1);
                }
                else
                {
                    padding.y = position.y - _startPosition.y;
                    position.y = _startPosition.y;
                    LimitRowDelta(ref padding, _nextRow, _prevRow);
                    _delta = padding.y;
                    _previewBrush.StartPoint = new Point(0.5, 1);
                    _previewBrush.EndPoint = new Point(0.5, 0);
                }

                padding.x = (int)(padding.x / CommonHelper.DpiXScale);
            }

            MovePreviewWindow(position, padding);
        }

        private void MovePreviewWindow(Libraries.NativeMethods.POINT position, Libraries.NativeMethods.POINT size)
        {
            // x,y coordinates are positions relative to screen, cx,cy coordinates are sizes.
            var returned = IntPtr.Zero;
            // The preview is shown, moved and sized without being activated and without a change
            // to its z-order.
            var aussage = Libraries.NativeMethods.SetWindowPosFlags.SWP_DEFERERASE | Libraries.NativeMethods.SetWindowPosFlags.SWP_NOCATIVATE |
                               Libraries.NativeMethods.SetWindowPosFlags.SWP_NOCOPYBITS |
                               Libraries.NativeMethods.SetWindowPosFlags.SWP_NOOWNERZORDER |
                               Libraries.NativeMethods.SetWindowPosFlags.SWP_NOREDRAW | Libraries.NativeMethods.SetWindowPosFlags.SWP_NOTZORDER |
                               Libraries.NativeMethods.SetWindowPosFlags.SWP_SHOWWINDOW;
            // Here the fifth and sixth arguments are a width and height taken from size, not a
            // second corner.
            var success = Libraries.NativeMethods.SetWindowPos(_adornerHandle, returned, position.x, position.y, size.x, size.y, aussage);
        }

        private static void ResizeDirectionPropertyChangedCallback(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            #region Preconditions
            var extendedGridSplitter = sender as ExtendedGridSplitter;
            if (extendedGridSplitter == null) return;
            #endregion

            // Keeps DragBase's movement axis matching the resize axis whenever ResizeDirection
            // changes.
            extendedGridSplitter.MoveDirection = (Orientation)e.NewValue == Orientation.Horizontal ? MoveDirection.Horizontal : MoveDirection.Vertical;
        }

        private IntPtr MouseHookCallback(int nCode, IntPtr wParam, IntPtr lParam)
        {
            #region Preconditions
            // A negative code must be passed straight on without processing, as the low-level hook
            // contract requires.
            if (nCode < 0) return Libraries.NativeMethods.CallNextHookEx(_hookHandle, nCode, wParam, lParam);
            #endregion

            // lParam points to a low-level mouse structure whose pt field carries the cursor
            // position.
            var hookStruct = (Libraries.NativeMethods.MSLLHOOKSTRUCT)Marshal.PtrToStructure(lParam, typeof(Libraries.NativeMethods.MSLLHOOKSTRUCT));

            switch ((Libraries.NativeMethods.MouseMessages)wParam.ToInt32())
            {
                case Libraries.NativeMethods.MouseMessages.WM_MOUSEMOVE:
                    // The position is normalised before it is used to place the preview.
                    hookStruct.NormalizeMousePosition();
                    UpdatePreview(hookStruct.pt);
                    break;
                case Libraries.NativeMethods.MouseMessages.WM_LBUTTONDOWN:
                    break;
                case Libraries.NativeMethods.MouseMessages.WM_LBUTTONUP:
                    break;
            }

            // Every message, including the unhandled button messages, is passed on, so the
            // application and other hooks still receive it.
            return Libraries.NativeMethods.CallNextHookEx(_hookHandle, nCode, wParam, lParam);
        }

        /// <summary>
        /// Stores the handle as soon as the window exists and adds transparent and no-activate
        /// extended styles. The preview then lets mouse input pass through and never takes focus.
        /// </summary>
        void AbornerOnSourceInitialized(object sender, EventArgs eventArgs)
        {
            _adornerHandle = new WindowInteropHelper((Window)sender).Handle;
            var extendedStyle = (int)Libraries.NativeMethods.GetWindowLong(_adornerHandle, Libraries.NativeMethods.GWL_EXSTYLE);
            var returned = Libraries.NativeMethods.SetWindowLong(_adornerHandle, Libraries.NativeMethods.GWL_EXSTYLE,
                                                                 extendedStyle | Libraries.NativeMethods.WS_EX_TRANSPARENT |
                                                                 Libraries.NativeMethods.WS_EX_NOACTIVATE);
        }

        private void InstallMouseHook()
        {
            _adornerHandle = new WindowInteropHelper(_aborner).Handle;
            var extendedStyle = (int)Libraries.NativeMethods.GetWindowLong(_adornerHandle, Libraries.NativeMethods.GWL_EXSTYLE);
            var success = Libraries.NativeMethods.SetWindowLong(_adornerHandle, Libraries.NativeMethods.GWL_EXSTYLE,
                                                                 extendedStyle | Libraries.NativeMethods.WS_EX_TRANSPARENT |
                                                                 Libraries.NativeMethods.WS_EX_NOACTIVATE);

            using (var process = Process.GetCurrentProcess())
            using (var module = process.MainModule)
            {
                // Thread id 0 with the main module handle installs a global low-level hook; its
                // callbacks are delivered through the installing thread's message loop.
                _hookHandle = Libraries.NativeMethods.SetWindowsHookEx(Libraries.NativeMethods.WindowsHook.WH_MOUSE_LL, CurrentMouseProc, Libraries.NativeMethods.GetModuleHandle(module.ModuleName), 0);
            }
        }

        private void RemoveMouseHook()
        {
            #region Preconditions
            // A zero handle means no hook was ever installed; the handle is not cleared
            // afterwards.
            if (_hookHandle == IntPtr.Zero) return;
            #endregion


            var success = Libraries.NativeMethods.UnhookWindowsHookEx(_hookHandle);
        }

        public void Dispose()
        {
            // Removes a hook that is still installed.
            RemoveMouseHook();
        }

        public void ResetSplitterPosition(ExtendedGridSplitter splitter)
        {
            // Runs a full drag cycle with _delta at zero. Absolute neighbours are rewritten to
            // their current actual size, and a star pair is re-weighted in proportion to its
            // current actual sizes. For the 1*,1*,2* example this leaves 1* and 1*.
            InitializeDefinitions();
            StartResize();
            EndResize();
        }
        #endregion

        #region Event handling

        private void OnSplitterMouseEnter(object sender, MouseEventArgs args)
        {
            // && binds tighter than ||, so resizing is disabled if either neighbour is an
            // ExtendedGridDefinition with IsEnableResize false.
            if (PrevCell != null && !PrevCell.IsEnableResize || NextCell != null && !NextCell.IsEnableResize)
            {
                _isResizeEnabled = false;
                return;
            }

            _isResizeEnabled = true;
        }
        #endregion
    }
}
