/*
 * Turns mouse, wheel and keyboard input on a chart view into panning, zooming, splitter dragging
 * and tool interaction, and holds the chart's X/Y scale and origin in a DatabaseOptions instance.
 * A button press picks one ChartMouseHandler and stores it in m_cedManager. Later moves are
 * forwarded to that handler, and the button release finishes it and clears it, so press, move and
 * release must arrive in that order. The scale and origin properties clamp the value, write it
 * back to the view's ViewProperties and raise a change event. The autoscroll and autoscale paths
 * recompute data and price ranges from the main render item, and in autoscroll mode a two-second
 * WinForms timer defers that refresh.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using Client.Contracts;
using GarsaVik.Client.Chart;
using GarsaVik.Client.Chart.ViewModel.Tools;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Model.Programming.Indicators;
using Common.UI;

namespace Client.Chart
{
    /// <summary>
    /// Implements PathProvider with an empty section id. Owns the refresh timer and the scroll
    /// drag, both of which are released by Dispose.
    /// </summary>
    sealed class BitmapEventArgs : Client.Contracts.PathProvider, IDisposable
    {
        /// <summary>
        /// Pixel tolerance on each side of a section's splitter line used by EnableToolbar. Both
        /// comparisons are strict, so a splitter at y=200 is hit for y from 198 to 202.
        /// </summary>
        private const int SplitterHitTolerance = 3;
        /// <summary>
        /// Fraction of the range length (SplitAddin) added on each side of the body range in
        /// SplitTextFile. If SplitAddin is 200, then 10 is added below Min and 10 above Max.
        /// </summary>
        public const double previousOutput = 0.05;
        /// <summary>
        /// Used in two ways: as the 10% price margin kept at top and bottom by SaveQueue and
        /// SplitTextFile, and as the minimum origin change that counts as a manual X shift in
        /// InsertMenuItem.
        /// </summary>
        private const double AutoScaleMargin = 0.1;
        /// <summary>
        /// The X scale is capped at this value divided by SplitWindow.Width, once SplitWindow has
        /// been set. With a width of 2, XRate is held within 0.5 to 12.
        /// </summary>
        private const double MaxScaleXFactor = 24d;
        private const double MinScaleXFactor = 1d;
        internal const double rootCaption = 1e+06;

        /// <summary>
        /// Adds WinForms mouse handlers on the render control on top of the chart's WPF handlers
        /// from the chained constructor. Down goes to RebuildDrive, up to DetachMemory, move to
        /// JoinAddin and double click to TestStream, whatever the handler names say.
        /// </summary>
        public BitmapEventArgs(ChartView chart, ChartRenderControl factory):
            this(chart)
        {
            factory.MouseMove += OnMouseHandled;
            factory.MouseDown += OnMouseEnter;
            factory.MouseUp += OnMouseLeave;
            factory.MouseDoubleClick += OnPanelMouseDown;
            factory.MouseWheel += OnPanelMouseWheel;
            factory.MouseLeave += OnPanelMouseLeave;
        }

        /// <summary>
        /// Uses the Preview down and up events so button presses reach this class before the
        /// chart's child elements handle them.
        /// </summary>
        public BitmapEventArgs(ChartView chart)
        {
            chart.MouseMove += OnPanelMouseMove;
            chart.PreviewMouseDown += OnCoordPanelPreviewMouseDown;
            chart.PreviewMouseUp += OnCoordPanelPreviewMouseUp;
            chart.MouseDoubleClick += OnPanelMouseDoubleClick;
            chart.SizeChanged += OnPanelSizeChange;
            chart.KeyDown += OnPanelKeyDown;
            chart.KeyUp += OnPanelKeyUp;
            chart.MouseWheel += OnPanelMouseWheel;
            _control = chart;
            // WPF only gives focus to focusable elements, so this lets FormatControl move keyboard
            // focus onto the host.
            _control._windowsFormsHost.Focusable = true;
            // This is the delay ResolveDockingPane waits in autoscroll mode before
            // CheckTimerElapsed runs ResolveNode.
            _checkTimer.Interval = 2000;
            _checkTimer.Tick += CheckTimerElapsed;

            m_emuCreator = new ChartMouseEventRouter(this);
            m_nodeHeader = new ScrollDrag(this);
        }

        private readonly ChartView _control;
        private readonly ChartMouseEventRouter m_emuCreator;
        private readonly ScrollDrag m_nodeHeader;
        /// <summary>
        /// The drag handler that is active between a button press and its release, or null when
        /// there is none. While it is set, the wheel is ignored and JoinAddin skips its hover
        /// cursor logic.
        /// </summary>
        private ChartMouseHandler m_cedManager;
        /// <summary>
        /// The kind of drag that is in progress. Move makes DetachMemory call ListMemory on
        /// release. It is reset to None only on a left release.
        /// </summary>
        private EditorProvider m_editManagerProvider;
        /// <summary>
        /// Stays false until SplitWindow is assigned, and until then QuoteStub applies no clamping.
        /// </summary>
        private bool useDefaultSize;
        /// <summary>
        /// Set by any mouse move and cleared by mouse leave. The wheel handlers scroll only while
        /// this is true.
        /// </summary>
        private bool m_isMouseOver;

        /// <summary>
        /// The padded body range that the last autoscale used. SplitTextFile(true) skips any range
        /// that this one already covers (ConnectBookmark). Changing the scale resets it to
        /// versionList, which forces the next autoscale to run.
        /// </summary>
        private Client.Contracts.DoubleRange m_visibleRange;
        /// <summary>
        /// The data range from ReplaceProject. EnableStore and DetachLine read it to place the
        /// right and left data edges.
        /// </summary>
        private Client.Contracts.DoubleRange m_range;
        private Client.Contracts.DoubleRange m_cachedRange;

        private readonly DatabaseOptions m_scaleFacade = new DatabaseOptions();

        /// <summary>
        /// Position of the last left press. TestStream uses it to decide which ruler a double click
        /// hit, rather than the double click's own position.
        /// </summary>
        Point m_mouseDownLocation = new Point(0, 0);

        /// <summary>
        /// Set on a left press, and cleared by any button release outside tick chart mode.
        /// </summary>
        internal bool IsLeftButtonPresed { get; private set; }

        internal Client.Contracts.DoubleRange ProcessResource
        {
            get { return m_range; }
        }

        internal Client.Contracts.DoubleRange ExitAssembly
        {
            get { return m_cachedRange; }
        }

        /// <summary>
        /// Exposes ScrollDrag.CheckDisk. While it is true, JoinAddin does not pass moves to the
        /// event router.
        /// </summary>
        internal bool HideAssembly
        {
            get { return m_nodeHeader.CheckDisk; }
        }

        #region PathProvider 成员

        public Guid SectionId
        {
            get { return Guid.Empty; }
        }

        #endregion

        private Size size = new Size(1.0, 1.0);

        /// <summary>
        /// Assigning a size turns on the X scale clamp in QuoteStub and sets the divisor it uses.
        /// </summary>
        public Size SplitWindow
        {
            get { return size; }
            set
            {
                size = value;
                useDefaultSize = true;
            }
        }

        private readonly System.Windows.Forms.Timer _checkTimer = new System.Windows.Forms.Timer();

        /// <summary>
        /// Copies MapRect into a WPF Rect. JoinAddin uses it to check whether the pointer is over
        /// the plot area.
        /// </summary>
        public Rect ClearAssembly
        {
            get { return new Rect(m_scaleFacade.MapRect.X, m_scaleFacade.MapRect.Y, m_scaleFacade.MapRect.Width,
                            m_scaleFacade.MapRect.Height); }
        }

        /// <summary>
        /// The setter stores the rate, then clamps it to the range from MinScaleXFactor/size.Width
        /// to MaxScaleXFactor/size.Width, but only if SplitWindow was set. It then raises
        /// handlerDisposed, saves the clamped rate to ViewProperties.ScaleX and resets
        /// m_visibleRange. Example: width 2 and value 30 gives a stored rate of 12.
        /// </summary>
        public double QuoteStub
        {
            get
            {
                return m_scaleFacade.XRate;
            }
            set
            {
                m_scaleFacade.XRate = value;
                if (useDefaultSize)
                {
                    if (m_scaleFacade.XRate > MaxScaleXFactor/size.Width)
                        m_scaleFacade.XRate = MaxScaleXFactor/size.Width;
                }
                if (useDefaultSize)
                {
                    if (m_scaleFacade.XRate < MinScaleXFactor/size.Width)
                        m_scaleFacade.XRate = MinScaleXFactor/size.Width;
                }
                IncreasePlugin(EventArgs.Empty);
                _control.ViewProperties.ScaleX = m_scaleFacade.XRate;
                _control.ViewProperties.ScaleInitialized = true;
                m_visibleRange = Client.Contracts.DoubleRange.versionList;
            }
        }

        /// <summary>
        /// Same pattern for the Y scale, but with no clamping. It raises optionsHandle and saves
        /// the value to ViewProperties.ScaleY.
        /// </summary>
        public double ListComponent
        {
            get
            {
                return m_scaleFacade.YRate;
            }
            set
            {
                m_scaleFacade.YRate = value;
                JoinConnection(EventArgs.Empty);
                _control.ViewProperties.ScaleY = value;
                _control.ViewProperties.ScaleInitialized = true;
            }
        }

        /// <summary>
        /// OriginX keeps only the integer part of the value, so the getter returns the truncated
        /// number. ViewProperties.ShiftX stores the value minus the right-bar width, which
        /// PublishSolution adds back. Example: value 500.7, MapRect width 800 and DataEndMarkerPos
        /// 0.1 give OriginX 500 and ShiftX 420.7.
        /// </summary>
        public double SelectContext
        {
            get
            {
                return m_scaleFacade.OriginX;
            }
            set
            {
                m_scaleFacade.OriginX = (int) value;
                DeleteBookmark(EventArgs.Empty);
                _control.ViewProperties.ShiftX = value - (m_scaleFacade.MapRect.Width <= 0 ? 0d : m_scaleFacade.MapRect.Width*Control.DataEndMarkerPos);
            }
        }

        /// <summary>
        /// The origin is truncated to an int in the same way as in SelectContext. The setter raises
        /// keywordsList and saves the untruncated value directly as ShiftY.
        /// </summary>
        public double CheckEmulator
        {
            get
            {
                return m_scaleFacade.OriginY;
            }
            set
            {
                m_scaleFacade.OriginY = (int) value;
                CheckCommand(EventArgs.Empty);
                _control.ViewProperties.ShiftY = value;
            }
        }


        public ChartView Control
        {
            get { return _control; }
        }

        public DatabaseOptions UpdateNode
        {
            get
            {
                return m_scaleFacade;
            }
        }

        public event EventHandler handlerDisposed;
        public event EventHandler optionsHandle;
        public event EventHandler logInstance;
        public event EventHandler keywordsList;
        public event EventHandler urlMap;
        public event EventHandler windowCache;
        public event EventHandler outputCollection;

        public event EventHandler cancelSet;
        public event EventHandler idCache;

        /// <summary>
        /// Raises windowCache. Every successful automatic scroll or scale calls it, and ResolveNode
        /// calls it as well.
        /// </summary>
        public void NavigateEditor()
        {
            var handler = windowCache;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises urlMap, the same event that SearchMemory raises.
        /// </summary>
        public void SplitReference()
        {
            var handler = urlMap;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        public void UpdateClient()
        {
            m_cachedRange = ((Client.Contracts.IChartItemRenderer) _control.ViewModel.RenderItemMain).DisconnectPartition(Client.Contracts.DoubleRange.versionList);
        }

        /// <summary>
        /// Returns the X origin that puts m_range.Max at the start of the right-bar area, truncated
        /// to an int. Example: body width 1000, DataEndMarkerPos 0.1, m_range.Max 50 and QuoteStub
        /// 2 give (100 - 50) * 2 = 100.
        /// </summary>
        public double EnableStore()
        {
            Rect vMainBlockPos = _control.BodyBounds;
            return (int) ((vMainBlockPos.Width*_control.DataEndMarkerPos - m_range.Max)*QuoteStub);
        }

        public double DetachLine()
        {
            return m_range.Min*QuoteStub;
        }


        /// <summary>
        /// Refreshes m_range only and leaves the origin unchanged. It returns without doing
        /// anything when no view model is attached.
        /// </summary>
        public void BuildPartition()
        {
            if (_control.ViewModel == null)
            {
                return;
            }
            m_range = ((Client.Contracts.IChartItemRenderer) _control.ViewModel.RenderItemMain).ReplaceProject(Client.Contracts.DoubleRange.versionList);
        }

        /// <summary>
        /// Autoscroll in X. It refreshes m_range, and gives up when the range length is zero or
        /// negative. Otherwise it moves the origin to EnableStore and raises windowCache. In
        /// autoscroll mode, a move of more than AutoScaleMargin is reported to ViewManager as a
        /// manual X shift.
        /// </summary>
        public bool InsertMenuItem(bool isAutoScroll = false)
        {
            if (_control.ViewModel == null)
            {
                return false;
            }
            m_range = ((Client.Contracts.IChartItemRenderer) _control.ViewModel.RenderItemMain).ReplaceProject(Client.Contracts.DoubleRange.versionList);
            if (m_range.SplitAddin <= 0 )
                return false;
            double oldshiftx = SelectContext;
            SelectContext = EnableStore();
            if (isAutoScroll)
            {
                if (Math.Abs(oldshiftx - SelectContext) > AutoScaleMargin)
                    _control.ViewManager.ManuallyXShifted();
            }
            NavigateEditor();
            return true;
        }

        /// <summary>
        /// Keeps the model's FocusPoint inside the visible price band shrunk by 10% at each edge.
        /// Example: a band of 100 to 200 becomes 110 to 190, and a focus Y of 195 moves the Y
        /// origin by (190 - 195) * YRate. It returns false when there is no BuilderManager, the
        /// body has no width or the focus Y is zero, and in autoscroll mode also when the view is
        /// already covered.
        /// </summary>
        public bool SaveQueue(bool isAutoScroll = false)
        {
            if (_control == null || _control.ViewModel == null)
            {
                return false;
            }
            Rect vMainBlockPos2 = _control.BodyBounds;

            Client.Contracts.BuilderManager model = _control.ViewModel.RenderItemMain as Client.Contracts.BuilderManager;
            if (model == null) return false;
            if (vMainBlockPos2.Width <= 0)
                return false;

            m_cachedRange = ((Client.Contracts.IChartItemRenderer)_control.ViewModel.RenderItemMain).DisconnectPartition(Client.Contracts.DoubleRange.versionList);

            Point p = model.FocusPoint;

            Client.Contracts.DoubleRange m_tmpRange = new Client.Contracts.DoubleRange(vMainBlockPos2.Left, vMainBlockPos2.Right);

            if (m_visibleRange.ConnectBookmark(m_tmpRange))//if in current view,unnecessary to re adjust
            {
                if (isAutoScroll) return false;
            }

            // A focus Y of exactly zero is treated as no focus point, so nothing is adjusted.
            if (Math.Abs(p.Y - 0.0) > double.Epsilon)
            {
                // Converts the bottom and top screen edges of MapRect into prices with
                // DisposeProject.
                double minEndPrice = m_scaleFacade.DisposeProject(m_scaleFacade.MapRect.Y + m_scaleFacade.MapRect.Height);
                double maxEndPrice = m_scaleFacade.DisposeProject(m_scaleFacade.MapRect.Y);
                double priceSpan = maxEndPrice - minEndPrice;
                minEndPrice += priceSpan * AutoScaleMargin;
                maxEndPrice -= priceSpan * AutoScaleMargin;
                // 置顶
                if (p.Y > maxEndPrice)
                    CheckEmulator = CheckEmulator + (maxEndPrice - p.Y) * m_scaleFacade.YRate;
                // 置底
                if (p.Y < minEndPrice)
                    CheckEmulator = CheckEmulator + (minEndPrice - p.Y) * m_scaleFacade.YRate;
                NavigateEditor();
                return true;
            }

            return false;
        }

        public Client.Contracts.DoubleRange ClearOutline
        {
            get { return m_visibleRange; }
        }

        /// <summary>
        /// Autoscale in Y. It runs only when the body has width and a view model exists, and then
        /// only if the body's left edge is not negative or the chart is in tick mode. In autoscroll
        /// mode it also skips a body range already covered by m_visibleRange. Otherwise it pads the
        /// body range by 5% on each side and asks the renderer for the price range inside it.
        /// </summary>
        public bool SplitTextFile(bool isAutoScroll = false)
        {
            Rect bodyBounds = _control.BodyBounds;
            if (bodyBounds.Left >= 0 && (bodyBounds.Width > 0 && _control.ViewModel != null)
                || bodyBounds.Width > 0 && _control.ViewModel != null && _control.ViewModel.IsTickChartMode)
            {
                m_cachedRange = ((Client.Contracts.IChartItemRenderer)_control.ViewModel.RenderItemMain).DisconnectPartition(Client.Contracts.DoubleRange.versionList);
                Client.Contracts.DoubleRange tmpRange = new Client.Contracts.DoubleRange(bodyBounds.Left, bodyBounds.Right);
                if (!m_visibleRange.ConnectBookmark(tmpRange) || !isAutoScroll)
                {
                    m_visibleRange = new Client.Contracts.DoubleRange(tmpRange.Min - tmpRange.SplitAddin * previousOutput, tmpRange.Max + tmpRange.SplitAddin * previousOutput);
                    Client.Contracts.DoubleRange priceRange = ((Client.Contracts.IChartItemRenderer)_control.ViewModel.RenderItemMain).DisconnectPartition(m_visibleRange);
                    if (priceRange.SplitAddin > 0)
                    {
                        // The rate is negative, which maps higher prices to smaller y, and the
                        // plot height spans 1.2 price ranges. The origin puts Max plus 10% of the
                        // range at the top. Example: height 600 and range 50 give a rate of -10,
                        // and Max 150 gives an origin of -(150 + 5) * (-10) = 1550.
                        ListComponent = -m_scaleFacade.MapRect.Height / (priceRange.SplitAddin * 1.2);
                        CheckEmulator = -(priceRange.Max + priceRange.SplitAddin * AutoScaleMargin) * ListComponent;
                        NavigateEditor();
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Changes the X scale while keeping the right anchor point still. Example: old scale 2,
        /// shift 500, body width 1000 and DataEndMarkerPos 0.1 give an anchor of 500 - 200 = 300. A
        /// new scale of 4 then gives a shift of 300 * 2 + 100 * 4 = 1000.
        /// </summary>
        public void ViewCondition(double seconds)
        {
            double dPreScaleX = QuoteStub;
            double dPreShiftX = SelectContext;

            double anchorOffset = Math.Round(dPreShiftX - _control.BodyBounds.Width*_control.DataEndMarkerPos*dPreScaleX);

            QuoteStub = seconds;
            // The rate is read back rather than taken from seconds, because the setter may have
            // clamped it.
            double dNewScaleX = QuoteStub;
            double rightBarWidth = _control.BodyBounds.Width*_control.DataEndMarkerPos;

            SelectContext = anchorOffset*dNewScaleX/dPreScaleX + rightBarWidth*dNewScaleX;
            m_visibleRange = Client.Contracts.DoubleRange.versionList;
        }

        /// <summary>
        /// Applies saved view properties. The right-bar width is added back to ShiftX because the
        /// SelectContext setter subtracts it, so saving and then restoring gives the same origin.
        /// </summary>
        public void PublishSolution(Client.Contracts.IChartViewProperties zoomScale)
        {
            QuoteStub = zoomScale.ScaleX;
            ListComponent = zoomScale.ScaleY;
            SelectContext = zoomScale.ShiftX + (m_scaleFacade.MapRect.Width <= 0 ? 0d : m_scaleFacade.MapRect.Width*Control.DataEndMarkerPos);
            CheckEmulator = zoomScale.ShiftY;
            m_visibleRange = Client.Contracts.DoubleRange.versionList;
        }

        /// <summary>
        /// Refreshes the view after a data change. It returns at once if the control is disposed.
        /// Autoscroll runs first. Autoscale then returns without raising urlMap or windowCache,
        /// because SplitTextFile raises windowCache itself when it succeeds.
        /// </summary>
        internal void ResolveNode()
        {

            if (Control.Disposed)
                return; // Don't update anyway

            if(Control.ViewProperties.Autoscroll)
            {
                InsertMenuItem(true);
            }
            if(Control.ViewProperties.Autoscale)
            {
                SplitTextFile(true);
                return;
            }
            SplitReference();
            NavigateEditor();
        }

        /// <summary>
        /// In autoscroll mode the refresh is deferred by the timer. A mouse press or a WPF wheel
        /// event stops the timer and so cancels the pending refresh. Otherwise the timer is stopped
        /// and the refresh runs now.
        /// </summary>
        internal void ResolveDockingPane()
        {
            if(Control.ViewProperties.Autoscroll)
            {
                _checkTimer.Start();
                return;
            }
            _checkTimer.Stop();
            ResolveNode();
        }
        /// <summary>
        /// The timer is stopped first so each scheduled refresh runs only once.
        /// </summary>
        void CheckTimerElapsed(object vClassInstance, EventArgs vSummaryStream)
        {
            _checkTimer.Stop();
            ResolveNode();
        }



        /// <summary>
        /// Replaces MapRect after the plot area is resized, and moves the X origin by the change in
        /// right-anchor x so the data stays pinned there. Example: width 800 growing to 1000 with
        /// DataEndMarkerPos 0.1 moves the anchor from 80 to 100, so the origin gains 20. Unless
        /// m_range.ShowResource is set, the origin is then raised to at least EnableStore.
        /// </summary>
        public void IncreaseServer(Rect dragRect)
        {
            RegisterEditor(EventArgs.Empty);
            int nLeftIndex = (int) (m_scaleFacade.MapRect.X + m_scaleFacade.MapRect.Width*Control.DataEndMarkerPos), nRightIndex;
            m_scaleFacade.SetMapRect(dragRect);
            nRightIndex = (int) (m_scaleFacade.MapRect.X + m_scaleFacade.MapRect.Width*Control.DataEndMarkerPos);
            SelectContext += nRightIndex - nLeftIndex;
            if ((SelectContext < EnableStore()) && (!m_range.ShowResource))
            {
                SelectContext = EnableStore();
            }
        }

        internal void CleanActivator(Size e)
        {

        }

        /// <summary>
        /// Key down goes to the router's DisconnectPciture, and its result is ignored.
        /// </summary>
        internal void HidePath(Key key)
        {
            bool bRet = m_emuCreator.DisconnectPciture(new Client.Contracts.ChartKeyEvent(key));
        }

        /// <summary>
        /// Key up goes to the router's TestVector, except End, which is dropped.
        /// </summary>
        internal void RebuildSolution(Key key)
        {
            if (key == Key.End)
            {
                return;
            }

            bool bRet = m_emuCreator.TestVector(new Client.Contracts.ChartKeyEvent(key));
        }

        /// <summary>
        /// Handles a double click. In the right ruler strip it autoscales Y, and in the bottom
        /// ruler strip it autoscrolls X. In the corner where the two strips meet, both run.
        /// Anywhere else the event goes to the router's SortSolution.
        /// </summary>
        internal void TestStream(Client.Contracts.ChartMouseEvent e)
        {
            bool bRet = false;
            if (m_mouseDownLocation.X > _control.ChartControl.Width - _control.VRulerWidth)
            {
                bool resultY = SplitTextFile(false);
                bRet = true;
            }

            if (m_mouseDownLocation.Y > _control.ChartControl.Height - _control.HRulerHeight)
            {
                bool resultXAuto = InsertMenuItem(false);
                bRet = true;
            }
            if (!bRet)
            {
                bool resultScoll = m_emuCreator.SortSolution(e);
            }

        }

        /// <summary>
        /// 使用左键画图，右键交互
        /// </summary>
        internal void RebuildDrive(Client.Contracts.ChartMouseEvent e)
        {
            // Tick chart mode disables all press handling.
            if (Control.IsTickChartMode)
                return;
            bool isHandle = false;
            // On a left press the handlers are tried in priority order: right ruler (Y zoom),
            // bottom ruler (bar width zoom), splitter, event router, then scroll drag. In the
            // corner, the bar width zoom replaces the Y zoom as the active handler and the mode
            // becomes ScaleX.
            if (e.ConnectBookmark == EventMouseButton.Left)
            {
                IsLeftButtonPresed = true;
                m_mouseDownLocation = e.ShowResource;
                m_editManagerProvider = EditorProvider.None;
                m_cedManager = null;

                if (m_mouseDownLocation.X > (_control.ChartControl.Width - _control.VRulerWidth))
                {
                    m_editManagerProvider = EditorProvider.ScaleY;
                    m_cedManager = new VerticalScaleZoomDrag(this);
                    isHandle |= m_cedManager.AttachOutline(e);
                }
                if (m_mouseDownLocation.Y > (_control.ChartControl.Height - _control.HRulerHeight))
                {
                    m_editManagerProvider = EditorProvider.ScaleX;
                    m_cedManager = new BarWidthZoomDrag(this);
                    isHandle |= m_cedManager.AttachOutline(e);
                }
                if (!isHandle)
                {
                    // The index of the section whose splitter is under the pointer, or -1 if there
                    // is none. A hit starts a SelectionDrag for that section.
                    int n = EnableToolbar((int)e.ShowResource.Y);
                    if (n >= 0)
                    {
                        m_cedManager = new SelectionDrag(this, n);
                        isHandle |= m_cedManager.AttachOutline(e);
                    }
                }
                if (!isHandle && m_emuCreator.AttachOutline(e))
                {
                    m_cedManager = m_emuCreator;
                    isHandle = true;
                }

                // The scroll drag is the fallback and becomes the active handler even if it does
                // not accept the event.
                if (!isHandle)
                {
                    m_editManagerProvider = EditorProvider.Move;
                    m_cedManager = m_nodeHeader;
                    bool bRet = m_cedManager.AttachOutline(e);
                }
            }
            // isHandle is still false here because only the left branch sets it. The current
            // handler gets the right press first, and the router takes over only if that handler
            // declines.
            if (e.ConnectBookmark == EventMouseButton.Right)
            {
                if (!isHandle)
                {
                    if (m_cedManager != null && !isHandle)
                    {
                        if (m_cedManager.AttachOutline(e))
                            isHandle = true;
                    }
                }
                if (!isHandle)
                {
                    if (m_emuCreator.AttachOutline(e))
                        m_cedManager = m_emuCreator;
                }
            }
        }

        /// <summary>
        /// Handles a button release. Ending a Move drag calls ListMemory before the button is
        /// examined.
        /// </summary>
        internal void DetachMemory(Client.Contracts.ChartMouseEvent e)
        {
            if (Control.IsTickChartMode)
                return;
            IsLeftButtonPresed = false;
            bool bNeedRefreshProperty = Control._windowsFormsHost.Child.Focused;
            if (this.m_editManagerProvider == EditorProvider.Move)
            {
                _control.ListMemory();
            }
            // A left release passes the event to the active handler's ExtractAction and then
            // clears the handler.
            if (e.ConnectBookmark == EventMouseButton.Left)
            {
                m_editManagerProvider = EditorProvider.None;
                if (m_cedManager != null)
                {
                    bool bRet = m_cedManager.ExtractAction(e);
                    this.m_cedManager = null;
                }
            }
            else if (e.ConnectBookmark == EventMouseButton.Right)
            {
                // A right release turns off a selected cross tool. If no cross tool is selected,
                // it opens the context menu through CleanCrossLine, unless the last selected tool
                // is a PolyLine with a null lockCache.
                if (Control.ViewManager != null && Control.ViewManager.IsCrossToolSelected)
                {
                    Control.ViewManager.IsCrossToolSelected = false;
                }
                else
                {
                    if (Control.ViewManager != null && !Control.ViewManager.IsCrossToolSelected)
                    {
                        if (!CheckIfSelectedKLine())
                        {
                            CleanCrossLine();
                        }
                    }
                }
            }
            else if (e.ConnectBookmark == EventMouseButton.Middle)
            {
                // A middle release selects the cross tool. If there is no ViewManager, it creates
                // a GridCrossLine tool instead.
                if (Control.ViewModel != null)
                {
                    if (Control.ViewManager != null)
                    {
                        Control.ViewManager.IsCrossToolSelected = true;
                    }
                    else
                    {
                        Control.ViewModel.CreateTool(ChartToolType.GridCrossLine);
                    }
                }
            }
        }

        /// <summary>
        /// 当前索引Last的图形是否线
        /// </summary>
        /// <returns></returns>
        private bool CheckIfSelectedKLine()
        {
            // An empty selection or a last tool that is not a PolyLine gives false.
            var index = Control.ViewModel.SelectedTools.LastOrDefault();
            if (index == null)
                return false;
            var line = index as PolyLine;
            if (line == null)
                return false;
            return line.lockCache == null;
        }

        /// <summary>
        /// Forces a bar width zoom from this event. It sets the mode to ScaleX, starts a
        /// BarWidthZoomDrag with a point 200 pixels to the right of the event's X, and then sends
        /// the event to the drag as a move.
        /// </summary>
        internal void UnregisterAspect(Client.Contracts.ChartMouseEvent e)
        {
            this.m_editManagerProvider = EditorProvider.ScaleX;
            this.m_cedManager = new
                BarWidthZoomDrag
                (this);
            ((BarWidthZoomDrag) this.m_cedManager).DisposeProject(new Point(e.ShowResource.X + 200.0, e.ShowResource.X + 200.0));
            bool bRet = this.m_cedManager.ExtractMethod(e);
        }

        /// <summary>
        /// 可能改变scale
        /// </summary>
        internal void JoinAddin(Client.Contracts.ChartMouseEvent e)
        {
            if (Control.IsTickChartMode)
                return;
            // Whichever way the test goes, m_isMouseOver ends up true, so any move re-enables the
            // wheel.
            if (!Control._windowsFormsHost.Child.Focused || !m_isMouseOver)
            {
                m_isMouseOver = true;
            }

            bool isHandle = false;
            if (m_cedManager != null)
            {
                isHandle |= this.m_cedManager.ExtractMethod(e);
            }

            // ListMemory runs when the pointer is over the map rect, and once more for each
            // section whose main block contains the pointer.
            if ((ClearAssembly.Contains(e.ShowResource)))
            {
                _control.ListMemory();
            }
            foreach (ChartControlSection psV in _control.Sections)
            {
                if ((psV.MainRenderBlock.ScreenRect.Contains(e.ShowResource)))
                {
                    _control.ListMemory();
                }
            }

            // The router sees a move only if the active handler did not handle it and the scroll
            // drag's CheckDisk is false.
            if (!isHandle&&!m_nodeHeader.CheckDisk)
            {
                isHandle |= m_emuCreator.ExtractMethod(e);
            }
            // Sets the hover cursor when nothing is being dragged. Over a splitter it is SizeNS,
            // and the method returns. Over the bottom ruler, or where the scroll drag's CheckFile
            // is true, it is SizeWE, and over the right ruler it is SizeNS. Leaving these areas
            // calls ListMemory. The cursor is only set when it differs from the current one.
            if (!isHandle && this.m_cedManager == null)
            {
                if (EnableToolbar((int)e.ShowResource.Y) >= 0)
                {
                    if (_control.WinFormsCursor != System.Windows.Forms.Cursors.SizeNS)
                        this._control.DeployProject(System.Windows.Forms.Cursors.SizeNS);
                    return;
                }
                if ((e.ShowResource.Y > (_control.ChartControl.Height - _control.HRulerHeight)) || m_nodeHeader.CheckFile(e.ShowResource))
                {
                    if (_control.WinFormsCursor != System.Windows.Forms.Cursors.SizeWE)
                        this._control.DeployProject(System.Windows.Forms.Cursors.SizeWE);
                }
                else if (ToolbarInfo.SortProcess(_control) == System.Windows.Input.Cursors.SizeWE)
                {
                    _control.ListMemory();
                }
                if ((e.ShowResource.X > (_control.ChartControl.Width - _control.VRulerWidth)))
                {
                    if (_control.WinFormsCursor != System.Windows.Forms.Cursors.SizeNS)
                    {
                        this._control.DeployProject(System.Windows.Forms.Cursors.SizeNS);
                        return;
                    }
                }
                else if (_control.WinFormsCursor == System.Windows.Forms.Cursors.SizeNS)
                {
                    _control.ListMemory();
                }
            }
        }

        /// <summary>
        /// Maps both coordinates through m_scaleFacade. It differs from ProcessTextFile only in
        /// converting Y with ExtractMethod instead of DisconnectPciture.
        /// </summary>
        public Point ResolveDevice(Point dataPos)
        {
            return new Point(m_scaleFacade.ExtractAction(dataPos.X), m_scaleFacade.ExtractMethod(dataPos.Y));
        }

        public Point ProcessTextFile(Point dataPos)
        {
            return new Point(m_scaleFacade.ExtractAction(dataPos.X), m_scaleFacade.DisconnectPciture(dataPos.Y));
        }

        /// <summary>
        /// The coordinates are cast to int before conversion, so any fractions are dropped.
        /// </summary>
        public Point DetachActivity(Point dataPos)
        {
            return new Point(m_scaleFacade.UnregisterWindow((int)dataPos.X), m_scaleFacade.DisposeProject((int)dataPos.Y));
        }

        /// <summary>
        /// The loop does not break on a hit, so when several splitters lie within the tolerance the
        /// last matching index wins.
        /// </summary>
        private int EnableToolbar(int mouseLocationY)
        {
            int nRet = -1;
            for (int i = 0; i < _control.Sections.Count; i++)
            {
                ChartControlSection psV = _control.Sections[i];
                if (mouseLocationY > psV.UnregisterWindow - SplitterHitTolerance)
                {
                    if (mouseLocationY < psV.UnregisterWindow + SplitterHitTolerance)
                    {
                        nRet = i;
                        continue;
                    }
                }

            }
            return nRet;
        }

        void OnPanelSizeChange(Object sender, SizeChangedEventArgs e)
        {
            CleanActivator(e.NewSize);
        }

        void OnPanelKeyDown(Object sender, KeyEventArgs e)
        {
            HidePath(e.Key);
        }

        void OnPanelKeyUp(Object sender, KeyEventArgs e)
        {
            RebuildSolution(e.Key);
        }

        void OnPanelMouseDoubleClick(Object sender, MouseButtonEventArgs e)
        {
            TestStream(ResolveEditor(e));
        }

        void OnCoordPanelPreviewMouseDown(Object sender, MouseButtonEventArgs e)
        {
            _checkTimer.Stop();
            RebuildDrive(ResolveEditor(e));
        }

        void OnCoordPanelPreviewMouseUp(Object sender, MouseButtonEventArgs e)
        {
            DetachMemory(ResolveEditor(e));
        }

        private void OnPanelMouseMove(object sender, MouseEventArgs e)
        {
            JoinAddin(ResolveEditor(e));
        }

        /// <summary>
        /// Stops the pending autoscroll refresh. The scroll drag receives the wheel delta only when
        /// no drag is active and the pointer is over the chart.
        /// </summary>
        void OnPanelMouseWheel(Object sender, MouseWheelEventArgs e)
        {
            _checkTimer.Stop();
            if (m_cedManager == null)
            {
                if (m_isMouseOver)
                {
                    m_nodeHeader.EditActivity(e.Delta);
                }
            }
        }

        /// <summary>
        /// The WinForms wheel path follows the same rules, but it does not stop the refresh timer.
        /// </summary>
        void OnPanelMouseWheel(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (m_cedManager == null)
            {
                if (m_isMouseOver)
                {
                    m_nodeHeader.EditActivity(e.Delta);
                }
            }
        }

        /// <summary>
        /// Clears the hover flag and sends a Key.BrowserStop key event to the router's key-up path.
        /// </summary>
        private void OnPanelMouseLeave(object sender, EventArgs e)
        {
            this.m_isMouseOver = false;
            bool bRet = m_emuCreator.TestVector(new Client.Contracts.ChartKeyEvent(Key.BrowserStop));
        }

        // bring crosstool option menu to front
        void CleanCrossLine()
        {
            // Searches the tools from last to first, so the most recently added tool under the
            // pointer wins.
            var normalTool = Control.ViewModel.Tools.ToList();
            normalTool.Reverse();
            Client.Contracts.IDrawingTool crossTool = null;
            foreach (var t in normalTool)
            {
                var baseTool = t as GarsaVik.Client.Chart.ViewModel.Tools.BaseTool;
                if (baseTool != null && baseTool.MouseDirectOverAllStates)
                {
                    crossTool = t;
                    break;
                }
            }

            // Rebuilds the indicator submenu. If the form's context menu already holds it, it is
            // cleared and removed. Then one item is added for each indicator that is not inner,
            // and clicking that item removes the indicator. The submenu is added back only when at
            // least one such indicator exists.
            var menuItem = (MenuItem)Control.FindResource("btnComboIndicators");
            if (FormService.SortProcess(Control).Items.Contains(menuItem))
            {
                menuItem.Items.Clear();
                FormService.SortProcess(Control).Items.Remove(menuItem);
            }
            var indictors = Control.ViewModel.Indicators.Where(d => !d.IsInnerIndicator).ToArray();

            if (indictors.Length > 0)
            {
                var indicatorStyle = (Style)Control.FindResource("Indicator_MenuItemStyle");

                foreach (var indi in indictors)
                {
                    var indicatorModel = indi.IndicatorModel;
                    int nCurrentIndicatorPos = menuItem.Items.Add(new MenuItem()
                    {
                        Header = indi.Header,
                        Command = new DelegateCommand(() => Control.ViewModel.ChartModel.RemoveIndicator(indicatorModel), null),
                        Style = indicatorStyle,
                        Width = 130.0
                    });
                }
                var unused = FormService.SortProcess(Control).Items.Add(menuItem);
            }

            // When a tool is under the pointer, its own menu, with a delete action, is opened
            // instead of the form's context menu.
            if (crossTool != null)
            {
                var DeleteShape = new Action(() => this.Control.ViewModel.DeleteTool(crossTool.ChartTool));
                ContextMenu toolContextMenu = ToolsContextMenuFactory.GetToolsContextMenu(DeleteShape, crossTool.ChartTool.Type);
                toolContextMenu.IsOpen = true;
                return;
            }
            if (FormService.SortProcess(Control) != null)
                FormService.SortProcess(Control).IsOpen = true;
        }

        // update mouseButton Event
        Client.Contracts.ChartMouseEvent ResolveEditor(System.Windows.Input.MouseEventArgs e)
        {
            var t = EventMouseButton.None;
            if (e.LeftButton == System.Windows.Input.MouseButtonState.Pressed)
                t = EventMouseButton.Left;
            return new Client.Contracts.ChartMouseEvent(e.GetPosition(_control), new Point(0, 0), t, EventMouseKey.None);
        }

        // update mouseButton Event
        Client.Contracts.ChartMouseEvent ResolveEditor(System.Windows.Input.MouseButtonEventArgs e)
        {
            var t = EventMouseButton.None;
            if (e.ChangedButton == System.Windows.Input.MouseButton.Left)
                t = EventMouseButton.Left;
            if (e.ChangedButton == System.Windows.Input.MouseButton.Right)
                t = EventMouseButton.Right;
            if (e.ChangedButton == System.Windows.Input.MouseButton.Middle)
                t = EventMouseButton.Middle;

            var mouseEventKey = EventMouseKey.None;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
                mouseEventKey |= EventMouseKey.Ctrl;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
                mouseEventKey |= EventMouseKey.Ctrl;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt))
                mouseEventKey |= EventMouseKey.Alt;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt))
                mouseEventKey |= EventMouseKey.Alt;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift))
                mouseEventKey |= EventMouseKey.LShift;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift))
                mouseEventKey |= EventMouseKey.RShift;
            return new Client.Contracts.ChartMouseEvent(e.GetPosition(_control), new Point(0, 0), t, mouseEventKey);
        }

        // update mouseButton Event
        private static Client.Contracts.ChartMouseEvent ResolveEditor(System.Windows.Forms.MouseEventArgs e)
        {
            var t = EventMouseButton.None;
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
                t = EventMouseButton.Left;
            if (e.Button == System.Windows.Forms.MouseButtons.Right)
                t = EventMouseButton.Right;
            if (e.Button == System.Windows.Forms.MouseButtons.Middle)
                t = EventMouseButton.Middle;

            var mouseEventKey = EventMouseKey.None;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftCtrl))
                mouseEventKey |= EventMouseKey.Ctrl;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightCtrl))
                mouseEventKey |= EventMouseKey.Ctrl;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftAlt))
                mouseEventKey |= EventMouseKey.Alt;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightAlt))
                mouseEventKey |= EventMouseKey.Alt;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.LeftShift))
                mouseEventKey |= EventMouseKey.LShift;
            if (System.Windows.Input.Keyboard.IsKeyDown(System.Windows.Input.Key.RightShift))
                mouseEventKey |= EventMouseKey.RShift;

            System.Drawing.Point ptClient = e.Location;
            return new Client.Contracts.ChartMouseEvent(new Point(ptClient.X, ptClient.Y), new Point(0, 0), t, mouseEventKey);
        }



        /// <summary>
        /// Each raiser calls its handlers synchronously on the caller's thread when any are
        /// attached. The setters of QuoteStub, ListComponent, SelectContext and CheckEmulator use
        /// the first four, and IncreaseServer uses RegisterEditor.
        /// </summary>
        protected void IncreasePlugin(EventArgs e)
        {
            if (handlerDisposed != null)
            {
                handlerDisposed(this, e);
            }
        }

        protected void JoinConnection(EventArgs e)
        {
            if (optionsHandle != null)
            {
                optionsHandle(this, e);
            }
        }

        protected void DeleteBookmark(EventArgs e)
        {
            if (logInstance != null)
            {
                logInstance(this, e);
            }
        }

        protected void CheckCommand(EventArgs e)
        {
            if (keywordsList != null)
            {
                keywordsList(this, e);
            }
        }

        protected void ReduceBitmap(EventArgs e)
        {
            if (outputCollection != null)
            {
                outputCollection(this, e);
            }
        }

        protected void RegisterEditor(EventArgs e)
        {
            if (this.idCache != null)
            {
                this.idCache(this, e);
            }
        }

        protected void RegisterRegistry(EventArgs e)
        {
            if (cancelSet != null)
            {
                cancelSet(this, e);
            }
        }

        protected void SearchMemory(EventArgs e)
        {
            if (urlMap != null)
            {
                urlMap(this, e);
            }
        }

        /// <summary>
        /// Moves keyboard focus to the WindowsFormsHost.
        /// </summary>
        public void FormatControl()
        {
            this._control._windowsFormsHost.Focus();
        }

        /// <summary>
        /// Releases the timer and the scroll drag.
        /// </summary>
        public void Dispose()
        {
            _checkTimer.Dispose();
            m_nodeHeader.Dispose();
        }

        void OnMouseHandled(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            JoinAddin(ResolveEditor(e));
        }


        void OnMouseEnter(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            RebuildDrive(ResolveEditor(e));
        }


        void OnMouseLeave(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            DetachMemory(ResolveEditor(e));
        }

        void OnPanelMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            TestStream(ResolveEditor(e));
        }

        public event EventHandler<bool> dataHeader;
        /// <summary>
        /// Raises dataHeader, passing the autoscroll flag.
        /// </summary>
        public void SplitAssembly(bool isAutoScroll)
        {
            var handler = dataHeader;
            if (handler != null)
            {
                handler(this, isAutoScroll);
            }
        }

        /// <summary>
        /// Drag mode. None also covers SelectionDrag and router drags. Move marks a scroll drag
        /// pan, and ScaleX and ScaleY mark zooms from the bottom and right rulers.
        /// </summary>
        private enum EditorProvider
        {
            None = 0,
            Move = 1,
            ScaleX = 2,
            ScaleY = 3,
        }
    }
}
