/*
 * Implements a chart tool that measures between an anchor point and the current pointer point. It
 * draws guide lines through the anchor and, when a measurement is available, a line to the pointer
 * with a filled text label built from the price gap and a bar interval. ContextList is its own
 * body renderer and hands the x and y axes to PcitureSettings and ToolboxResolver, which both keep
 * a back-reference to it. Mouse handlers update lockToken, the anchor in outputCollection[0] and
 * the section in rootPath, then raise the versionList event so views redraw. A key combination can
 * open a context menu while firstOptions is set.
 */
using System;
using System.Collections;
using System.Windows;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.MarketData;
using Client.Contracts;
using Model;

namespace Client.Chart
{
    /// <summary>
    /// Acts as tool, chart item and body renderer at once; many interface members return constants
    /// or have empty accessors, and only the anchor, section, pointer and menu flag carry state.
    /// </summary>
    public sealed class ContextList : IDrawingTool, IChartItem, IChartItemRenderer
    {
        /// <summary>
        /// Latest pointer position, overwritten on every ConnectTemplate call; HideDrive measures
        /// from the anchor to this point.
        /// </summary>
        private Point lockToken;
        /// <summary>
        /// Section recorded together with the anchor; exposed as SectionId and compared with each
        /// surface's SectionId by HideDrive and ToolboxResolver.
        /// </summary>
        private Guid rootPath;
        private readonly PcitureSettings lockEnabled;
        private readonly ToolboxResolver filterDisposed;
        private Instrument fontHeader;

        /// <summary>
        /// Set by PrintDevice and cleared by ConnectAddin; ChangeServer opens the context menu only
        /// while it is true.
        /// </summary>
        private bool firstOptions;
        /// <summary>
        /// Backing delegate for the propStore event, raised through ReplaceMenu.
        /// </summary>
        private EventHandler<ToolStatusEventArgs> MouseExit;
        /// <summary>
        /// Backing delegate for the versionList event, raised through TestToolbox at the end of
        /// each ConnectTemplate call.
        /// </summary>
        private EventHandler PropertyApply;

        private IChartTool firstNames;

        private Period firstQuery;
        /// <summary>
        /// Line style for the guide lines and the measurement line drawn in HideDrive.
        /// </summary>
        private readonly LineStyle childReason = new LineStyle { Color = IconTree.FreeDatabase() };
        /// <summary>
        /// Fill for the label background; HideDrive also copies its color into a line style and the
        /// surface background so the shape's outline and fill match.
        /// </summary>
        private readonly FillStyle activeMessage = new FillStyle { Color = StreamCollection.FreeDatabase(255, 128, 128, 128) };
        /// <summary>
        /// Style switched in just before the label text is drawn over the background.
        /// </summary>
        private readonly FillStyle lastColor = new FillStyle { Color = AddinEditor.FreeDatabase() };
        /// <summary>
        /// Two-slot array returned by Points; slot 0 is the anchor that HideDrive and
        /// ToolboxResolver read and that the Instrument setter resets.
        /// </summary>
        private readonly Point[] outputCollection = new Point[2];

        public ContextList()
        {
            // Both axis renderers get this instance so they can read SectionId and Points while
            // drawing.
            lockEnabled = new PcitureSettings(this);
            filterDisposed = new ToolboxResolver(this);
        }

        /// <summary>
        /// Gets an identifier of the chart section this control belongs to.
        /// </summary>
        internal Guid SectionId { get { return rootPath; } }

        /// <summary>
        /// Always reports 0; assigned values are discarded.
        /// </summary>
        public int OrderIndex { get => 0; set { } }

        /// <summary>
        /// Gets the renderer providing rendering methods for the body of this control.
        /// </summary>
        public IChartItemRenderer BodyRenderer { get { return this; } }

        /// <summary>
        /// Gets the renderer providing rendering methods for the header of this control.
        /// </summary>
        public IChartItemRenderer HeaderRenderer { get { return PackageSettings.reasonLength; } }

        /// <summary>
        /// Gets the renderer providing rendering methods for the x axis of this control.
        /// </summary>
        public IChartItemRenderer XAxisRenderer { get { return lockEnabled; } }

        /// <summary>
        /// Gets the renderer providing rendering methods for the y axis of this control.
        /// </summary>
        public IChartItemRenderer YAxisRenderer { get { return filterDisposed; } }

        public IChartItemRenderer IndicatorBodyRenderer { get { return this; } }

        public IChartItemRenderer IndicatorHeaderRenderer { get { return PackageSettings.reasonLength; } }

        public IChartItemRenderer IndicatorYAxisRenderer { get { return filterDisposed; } }

        public IChartTool ChartTool { get { return firstNames; } set { firstNames = value; } }

        public Period Period { get { return firstQuery; } set { firstQuery = value; } }

        public Instrument Instrument
        {
            get { return fontHeader; }
            // A new instrument resets the anchor to NaN, so no anchor from the previous
            // instrument's prices carries over.
            set
            {
                Points[0] = new Point(double.NaN, double.NaN);
                fontHeader = value;
            }
        }

        /// <summary>
        /// Exposes no property object and never reports itself as selected.
        /// </summary>
        public object Properties { get { return null; } }

        public bool Selected { get { return false; } }

        public Point[] Points { get { return outputCollection; } }

        public System.Windows.Forms.Cursor Cursor { get { return DeviceSite.FreeDatabase(); } }

        /// <summary>
        /// Lock-free subscription: each pass reads the delegate, builds the combined value and
        /// swaps it in only if the field still holds what was read, retrying when another thread
        /// changed it in between.
        /// </summary>
        public event EventHandler<ToolStatusEventArgs> propStore
        {
            add
            {
                EventHandler<ToolStatusEventArgs> eventHandler = MouseExit;
                EventHandler<ToolStatusEventArgs> a;
                do
                {
                    a = eventHandler;
                    var a2 = (EventHandler<ToolStatusEventArgs>)ViewHelper.FreeDatabase(a, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref MouseExit, a2, a);
                } while (eventHandler != a);
            }
            remove
            {
                EventHandler<ToolStatusEventArgs> eventHandler = MouseExit;
                EventHandler<ToolStatusEventArgs> a;
                do
                {
                    a = eventHandler;
                    var a2 = (EventHandler<ToolStatusEventArgs>)PageCollection.FreeDatabase(a, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref MouseExit, a2, a);
                } while (eventHandler != a);
            }
        }

        public void ToggleDeployment() { }

        /// <summary>
        /// Subscriptions are accepted and dropped, so PropertyChanged is never raised.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged { add { } remove { } }

        /// <summary>
        /// Both range methods ignore their argument and return the same static
        /// DoubleRange.versionList.
        /// </summary>
        public DoubleRange ReplaceProject(DoubleRange versionList) => DoubleRange.versionList;

        public DoubleRange DisconnectPartition(DoubleRange versionList) => DoubleRange.versionList;

        public void HideDrive(Rect versionList, Rect previousOutput, IChartDrawingSurface logDisposed)
        {
            // The early exit tests the anchor's first coordinate, the value the Instrument setter
            // sets to NaN.
            if (DiskScope.FreeDatabase(PathManager.FreeDatabase(ref outputCollection[0])))
            {
                return;
            }

            // Both ends share the anchor's first coordinate, so this guide line runs across the
            // rect between two values read from versionList.
            logDisposed.SetDrawingTools(childReason, true);
            logDisposed.DrawLineSegment(new Point(PathManager.FreeDatabase(ref outputCollection[0]), DockingPaneEventArgs.FreeDatabase(ref versionList)), new Point(PathManager.FreeDatabase(ref outputCollection[0]), ProcessContext.FreeDatabase(ref versionList)), true);

            Point point = default;

            // The second guide line and the measurement are drawn only when the surface's
            // SectionId passes the comparison with rootPath.
            if (NodeEditor.FreeDatabase(logDisposed.SectionId, rootPath))
            {
                // Both ends share the anchor's second coordinate, spanning the rect between the
                // same two bounds HLine uses for its horizontal line.
                logDisposed.DrawLineSegment(new Point(DomainStack.FreeDatabase(ref versionList), MemoryEditor.FreeDatabase(ref outputCollection[0])), new Point(StubFactory.FreeDatabase(ref versionList), MemoryEditor.FreeDatabase(ref outputCollection[0])), true);

                // The measurement also needs an instrument, because its PriceScale and PriceFormat
                // feed the label.
                if (ConfigCollection.FreeDatabase(outputCollection[0], lockToken) && DomainEntity.AreNotEqual(Instrument, null))
                {
                    // point is filled from lockToken's two coordinates and becomes both the end of
                    // the measurement line and the label position.
                    TreeNodeResolver.FreeDatabase(ref point, PathManager.FreeDatabase(ref lockToken), MemoryEditor.FreeDatabase(ref lockToken));
                    logDisposed.DrawLineSegment(new Point(PathManager.FreeDatabase(ref outputCollection[0]), MemoryEditor.FreeDatabase(ref outputCollection[0])), point, true);

                    // Price gap from the second coordinates of the anchor and lockToken, passed
                    // with PriceScale to Project.
                    double lastColorPrice = Project.FreeDatabase(ComponentResolver.FreeDatabase(MemoryEditor.FreeDatabase(ref outputCollection[0]) - MemoryEditor.FreeDatabase(ref lockToken)), Instrument.PriceScale);
                    // The cast truncates toward zero, so a scaled value of 12.7 becomes 12 and
                    // -12.7 becomes -12.
                    int roundPrice = (int)(lastColorPrice * DeploymentSettings.FreeDatabase(10, Instrument.PriceScale));
                    // Both ends are converted with the same Period, so their difference, passed
                    // through OptionsScope, gives the interval shown in the label.
                    int seconds = ChartScaleConverter.ReduceAssistant(PathManager.FreeDatabase(ref outputCollection[0]), Period);
                    int lastSeconds = ChartScaleConverter.ReduceAssistant(PathManager.FreeDatabase(ref lockToken), Period);
                    int interval = OptionsScope.FreeDatabase(seconds - lastSeconds);

                    var text = "";
                    double lockY = MemoryEditor.FreeDatabase(ref lockToken);
                    // Two label formats: when the surface's section passes the Guid.Empty check
                    // the text includes roundPrice; otherwise it shows only the interval and the
                    // formatted lockY.
                    if (NodeEditor.FreeDatabase(logDisposed.SectionId, Guid.Empty))
                    {
                        text = DiskProvider.FreeDatabase(OutlineService.FreeDatabase(34582), interval, roundPrice, MenuLoader.FreeDatabase(ref lockY, Instrument.PriceFormat));
                    }
                    else
                    {
                        text = PageList.FreeDatabase(OutlineService.FreeDatabase(34613), interval, MenuLoader.FreeDatabase(ref lockY, OutlineService.FreeDatabase(34632)));
                    }

                    System.Drawing.Size textSize = XmlFileManager.FreeDatabase(text, PageEventArgs.FreeDatabase(OutlineService.FreeDatabase(3777), 7));

                    // The label's measured size sets xOffset, the width given to the background
                    // shape: 16 less than a value read from textSize.
                    int xOffset = IconStream.FreeDatabase(ref textSize) - 16;

                    // Fill, outline and background all take activeMessage's color before the shape
                    // is drawn; lastColor is set afterwards so the text draws over it.
                    logDisposed.SetDrawingTools(activeMessage, true);
                    logDisposed.SetDrawingTools(new LineStyle { Color = activeMessage.Color }, true);
                    logDisposed.BgFillStyle.Color = activeMessage.Color;
                    logDisposed.DrawEllipseShape(new PointSegment(point, new Point(4, 4)), new PointSegment(PathManager.FreeDatabase(ref point), MemoryEditor.FreeDatabase(ref point), xOffset, 16), true);
                    logDisposed.SetDrawingTools(lastColor, true);
                    // Uses the same point and (4, 4) offset as the shape, so the text and its
                    // background line up.
                    logDisposed.DrawTextAt(new PointSegment(point, new Point(4, 4)), text, true);
                }
            }
        }

        /// <summary>
        /// Neither of these two mouse handlers ever consumes the event.
        /// </summary>
        public bool UncheckEmulator(PathProvider versionList, ChartMouseEvent previousOutput) => false;

        public bool HideSolution(PathProvider versionList, ChartMouseEvent previousOutput) => false;

        /// <summary>
        /// Allows ChangeServer to open the context menu until ConnectAddin clears the flag.
        /// </summary>
        public bool PrintDevice(PathProvider versionList, ChartMouseEvent previousOutput)
        {
            firstOptions = true;
            return true;
        }

        /// <summary>
        /// Clears the menu flag; a right-button event raises a Move status through propStore and is
        /// consumed.
        /// </summary>
        public bool ConnectAddin(PathProvider versionList, ChartMouseEvent previousOutput)
        {
            firstOptions = false;

            if (previousOutput.ConnectBookmark == (EventMouseButton.Right))
            {
                ReplaceMenu(new ToolStatusEventArgs(ToolStatus.Move));
                return true;
            }
            return false;
        }

        /// <summary>
        /// lockToken follows every event, but the anchor and section move only while the left
        /// button is not held. Holding it freezes the anchor so lockToken measures away from it.
        /// The axis renderers are refreshed when the anchor moves, and the event is always
        /// consumed.
        /// </summary>
        public bool ConnectTemplate(PathProvider versionList, ChartMouseEvent previousOutput)
        {
            lockToken = previousOutput.ShowResource;

            if (previousOutput.ConnectBookmark != EventMouseButton.Left)
            {
                rootPath = versionList.SectionId;

                outputCollection[0] = previousOutput.ShowResource;

                lockEnabled.CloseMemory();
                filterDisposed.CloseMemory();
            }

            TestToolbox(EventArgs.Empty);
            return true;
        }

        /// <summary>
        /// Reacts to C together with the LeftShift check, and only while firstOptions is set; the
        /// argument must be a BitmapEventArgs to reach its chart control, otherwise the key is not
        /// consumed.
        /// </summary>
        public bool ChangeServer(PathProvider versionList, ChartKeyEvent previousOutput)
        { if (previousOutput.FreeDatabase == System.Windows.Input.Key.C && MenuItemType.FreeDatabase(System.Windows.Input.Key.LeftShift)) { if (firstOptions) { var e = versionList as BitmapEventArgs; if (e == null) { return false; } CheckVector(e.Control); return true; } } return false; }

        /// <summary>
        /// Returns early unless the check on the view's entry for
        /// OutlineService.FreeDatabase(34643) passes; the same entry supplies the ArrayList of
        /// items for the menu that is then built and shown.
        /// </summary>
        private void CheckVector(GarsaVik.Client.Chart.ChartView versionList)
        {
            if (!ConfigSite.FreeDatabase(DatabaseStack.FreeDatabase(versionList), OutlineService.FreeDatabase(34643)))
            {
                return;
            }

            var contextMenu = DirectoryDesigner.FreeDatabase();
            OptionsTable.FreeDatabase(contextMenu, DomainProvider.FreeDatabase(FormService.SortProcess(versionList)));
            var contextMenu2 = contextMenu;
            var collection = DeploymentAttribute.FreeDatabase(DatabaseStack.FreeDatabase(versionList), OutlineService.FreeDatabase(34643)) as ArrayList;
            DirectoryResolver.FreeDatabase(contextMenu2, collection);
            ComponentEventArgs.FreeDatabase(contextMenu2, PcitureLoader.FreeDatabase(versionList));
            DialogLayout.FreeDatabase(contextMenu2, true);
        }


        public bool SplitImage(PathProvider versionList, ChartKeyEvent previousOutput) => false;

        /// <summary>
        /// Same compare-and-swap subscription loop as propStore, over PropertyApply.
        /// </summary>
        public event EventHandler versionList
        {
            add
            {
                EventHandler onOrderChanged = PropertyApply;
                EventHandler newValue;

                do
                {
                    newValue = onOrderChanged;
                    var valueToCompare = (EventHandler)ViewHelper.FreeDatabase(newValue, value);
                    onOrderChanged = System.Threading.Interlocked.CompareExchange(ref PropertyApply, valueToCompare, newValue);
                } while (onOrderChanged != newValue);
            }
            remove
            {
                EventHandler onOrderChanged = PropertyApply;
                EventHandler newValue;

                do
                {
                    newValue = onOrderChanged;
                    var valueToCompare = (EventHandler)PageCollection.FreeDatabase(newValue, value);
                    onOrderChanged = System.Threading.Interlocked.CompareExchange(ref PropertyApply, valueToCompare, newValue);
                } while (onOrderChanged != newValue);
            }
        }

        /// <summary>
        /// Copies the delegate to a local first, so an unsubscribe between the null check and the
        /// call cannot leave it null.
        /// </summary>
        protected void ReplaceMenu(ToolStatusEventArgs versionList)
        {
            EventHandler<ToolStatusEventArgs> tmp = MouseExit;
            if (tmp != null) FunctionHelper.FreeDatabase(tmp, this, versionList);
        }

        protected void TestToolbox(EventArgs versionList)
        {
            EventHandler tmp = PropertyApply;
            if (tmp != null) FileLoader.FreeDatabase(tmp, this, versionList);
        }

        #region IDisposable Members

        public void Dispose() { }

        #endregion 

        /// <summary>
        /// Always throws the exception built by OutlineDesigner.
        /// </summary>
        public void ViewPath() => throw OutlineDesigner.FreeDatabase();
    }


    /// <summary>
    /// X-axis renderer for ContextList, built with the tool as owner and a fill style.
    /// </summary>
    internal sealed class PcitureSettings : DirectoryEventArgs
    {
        public PcitureSettings(ContextList versionList) : base(versionList, new GarsaVik.Client.Contracts.Chart.Styles.FillStyle { Color = AddinEditor.FreeDatabase() }) { }

        /// <summary>
        /// Resets the surface's drawing tools before the base draws, so styles set by earlier
        /// drawing do not carry over.
        /// </summary>
        protected override void DisableClient(IChartDrawingSurface versionList)
        {
            versionList.InitDrawingTools();
            base.DisableClient(versionList);
        }

        /// <summary>
        /// Lets ContextList make this renderer raise its change notification after the anchor
        /// moves.
        /// </summary>
        public void CloseMemory() => TestToolbox(EventArgs.Empty);
    }


    /// <summary>
    /// Y-axis price label for ContextList's anchor.
    /// </summary>
    internal sealed class ToolboxResolver : PriceLabelRenderer
    {
        private readonly ContextList rootCancel;
        private readonly GarsaVik.Client.Contracts.Chart.Styles.FillStyle nameInitialized = new FillStyle { Color = AddinEditor.FreeDatabase() };

        public ToolboxResolver(ContextList versionList)
        {
            rootCancel = versionList;
        }

        public override void HideDrive(Rect versionList, Rect previousOutput, IChartDrawingSurface logDisposed)
        {
            // Draws only when the surface's section passes the same comparison with the tool's
            // SectionId that gates the body's measurement.
            if (NodeEditor.FreeDatabase(logDisposed.SectionId, rootCancel.SectionId))
            {
                SearchDeployment(logDisposed);

                // The label shows the anchor's second coordinate, using the format DetachXmlFile
                // derives from the surface.
                double price = MemoryEditor.FreeDatabase(ref rootCancel.Points[0]);
                this.PriceFormat = DetachXmlFile(logDisposed);

                FormatPartition(price, previousOutput, logDisposed, nameInitialized);
            }
        }

        /// <summary>
        /// A given fill style replaces the default; without one the style is reset through
        /// InitDrawingTools.
        /// </summary>
        protected override void SearchDeployment(IChartDrawingSurface versionList, FillStyle previousOutput = null)
        {
            if (previousOutput != null)
            {
                versionList.SetDrawingTools(previousOutput, true);
                return;
            }

            versionList.InitDrawingTools();
        }
    }
}
