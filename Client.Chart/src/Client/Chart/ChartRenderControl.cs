/*
 * Hosts a chart surface as a WinForms control. It owns five fixed render blocks (main, header,
 * trade systems, horizontal axis and vertical axis) plus the blocks of each chart section, and
 * keeps them all in one list that is painted in order. The fixed blocks are created lazily on
 * first paint or resize. After that, the Controller setter wires controller events into them, and
 * the ViewModel setter binds their render contexts, builds one ChartControlSection per render
 * section and follows later changes to that collection. ArrangeBlocks places the main area on top,
 * stacks the visible sections below it by relative height, and puts the vertical axis on the right
 * and the horizontal axis at the bottom. MoveSectionBorder moves one section's top edge and turns
 * the resulting pixel positions back into relative heights.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows;
using GarsaVik.Client.Chart.View;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.ViewModel.Chart;
using NLog;

namespace Client.Chart
{
    /// <summary>
    /// Several members near the end are thin aliases for IChartControl that forward to the real
    /// layout, render item and border methods.
    /// </summary>
    internal sealed class ChartRenderControl : Control, IChartControl
    {
        /// <summary>
        /// Static logger shared by every instance; OnPaint writes block paint failures and a
        /// missing view model to it.
        /// </summary>
        protected static Logger Logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Smallest pixel gap MoveSectionBorder keeps between a moved border and the borders next
        /// to it.
        /// </summary>
        private const int MinSectionHeight = 5;
        /// <summary>
        /// Floor for a section's relative height. It is applied both to heights restored from view
        /// properties and to heights recomputed after a border move.
        /// </summary>
        private const double MinRelativeSectionHeight = 0.01;
        /// <summary>
        /// Public and mutable; ArrangeBlocks reads it on every layout, so a new value takes effect
        /// at the next resize or rearrange. VRulerWidth returns the same number.
        /// </summary>
        public int VerticalAxisWidth = 46;
        /// <summary>
        /// Height of the bottom axis strip; ArrangeBlocks uses zero instead in tick chart mode.
        /// </summary>
        public int HorizontalAxisHeight = 14;
        /// <summary>
        /// OnPaint walks this list front to back. Blocks that share a rectangle (main, trade
        /// systems, header) are drawn in that order, with later ones painted over earlier ones.
        /// Section blocks are appended after the five fixed blocks.
        /// </summary>
        private readonly List<ChartRenderBlock> renderBlocks = new List<ChartRenderBlock>();
        /// <summary>
        /// Ordered top to bottom; the index passed to MoveSectionBorder is a position in this list.
        /// </summary>
        private readonly List<ChartControlSection> sections = new List<ChartControlSection>();
        private ChartRenderBlock mainBlock;
        private ChartRenderBlock headerBlock;
        private ChartRenderBlock tradeSystemsBlock;
        private ChartRenderBlock horizontalAxisBlock;
        private ChartRenderBlock verticalAxisBlock;
        /// <summary>
        /// Set by InitializeRenderBlocks. The fixed block fields stay null until then, so OnPaint,
        /// OnResize and Dispose check this flag first.
        /// </summary>
        private bool blocksInitialized;
        private IChartViewModel viewModel;
        private BitmapEventArgs controller;
        private IContainer components;
        private IChartViewManager viewManager;
        private Client.Contracts.IChartViewProperties viewProperties;

        /// <summary>
        /// Only creates the components container; render blocks are made on the first paint or
        /// resize.
        /// </summary>
        public ChartRenderControl()
        {
            this.InitializeComponent();
        }

        internal IList<ChartControlSection> Sections
        {
            get
            {
                return this.sections;
            }
        }
        internal IChartViewManager ViewManager
        {
            get
            {
                return this.viewManager;
            }
            set
            {
                this.viewManager = value;
            }
        }
        internal Client.Contracts.IChartViewProperties ViewProperties
        {
            get
            {
                return this.viewProperties;
            }
            set
            {
                this.viewProperties = value;
            }
        }

        /// <summary>
        /// Both accessors go through ViewModel, so a view model must be assigned and the blocks
        /// created before this is used. The setter writes the style only when it differs. It then
        /// always refreshes the back and fore colours and the drawing tools of every block.
        /// Background must be a SolidBrush for the cast to succeed.
        /// </summary>
        public IChartStyle Style
        {
            get
            {
                return this.ViewModel.Style;
            }
            set
            {
                if (!Equals(ViewModel.Style, value)) ViewModel.Style = value;

                this.BackColor = ((SolidBrush)Style.Background).Color;
                this.ForeColor = Style.FramePen.Color;
                this.mainBlock.InitDrawingTools();
                this.headerBlock.InitDrawingTools();
                this.tradeSystemsBlock.InitDrawingTools();
                this.horizontalAxisBlock.InitDrawingTools();
                this.verticalAxisBlock.InitDrawingTools();

                // The fixed blocks are also in renderBlocks, so this loop reaches them again along
                // with every section block.
                foreach (var point in this.renderBlocks) 
                    point.InitDrawingTools();
            }
        }
        /// <summary>
        /// Taken from the main block's render context, so it is only meaningful once a view model
        /// or SetMainRenderItem has supplied one.
        /// </summary>
        public System.Windows.Size GridStep
        {
            get
            {
                return this.mainBlock.RenderContext.GridStep;
            }
        }
        /// <summary>
        /// False when no view model is set. In tick mode, ArrangeBlocks drops the horizontal axis
        /// strip and OnPaint skips the data end marker.
        /// </summary>
        public bool IsTickChartMode
        {
            get
            {
                return this.viewModel != null && this.viewModel.IsTickChartMode;
            }
        }
        public BitmapEventArgs Controller 
        {
            get
            {
                return this.controller;
            }
            // Turns on double buffering, then hooks the fixed blocks to the controller's events.
            // The main block takes all four origin and rate events. The horizontal axis takes only
            // logInstance and handlerDisposed, and the vertical axis takes only keywordsList and
            // optionsHandle. Every fixed block takes urlMap and windowCache. A null value is only
            // stored. The blocks must exist before this runs.
            set
            {
                this.DoubleBuffered = true;
                this.controller = value;

                if (controller != null)
                {
                    this.controller.logInstance += this.mainBlock.OnOriginXChanged;
                    this.controller.keywordsList += this.mainBlock.OnOriginYChanged;
                    this.controller.handlerDisposed += this.mainBlock.OnXRateChanged;
                    this.controller.optionsHandle += this.mainBlock.OnYRateChanged;
                    this.controller.urlMap += this.mainBlock.PrintAction;
                    this.controller.windowCache += this.mainBlock.OpenDialog;

                    this.controller.urlMap += this.headerBlock.PrintAction;
                    this.controller.windowCache += this.headerBlock.OpenDialog;

                    this.controller.urlMap += this.tradeSystemsBlock.PrintAction;
                    this.controller.windowCache += this.tradeSystemsBlock.OpenDialog;

                    this.controller.handlerDisposed += this.horizontalAxisBlock.OnXRateChanged;
                    this.controller.logInstance += this.horizontalAxisBlock.OnOriginXChanged;
                    this.controller.windowCache += this.horizontalAxisBlock.OpenDialog;
                    this.controller.urlMap += this.horizontalAxisBlock.PrintAction;

                    this.controller.optionsHandle += this.verticalAxisBlock.OnYRateChanged;
                    this.controller.keywordsList += this.verticalAxisBlock.OnOriginYChanged;
                    this.controller.windowCache += this.verticalAxisBlock.OpenDialog;
                    this.controller.urlMap += this.verticalAxisBlock.PrintAction;
                }
            }
        }
        public IChartViewModel ViewModel
        {
            get
            {
                return this.viewModel;
            }
            set
            {
                // The old model's sections are disposed and their blocks removed before the swap.
                // The old collection handler is detached so that model no longer changes this
                // control.
                this.ClearSections();
                if (this.viewModel != null) this.viewModel.RenderSections.CollectionChanged -= this.OnRenderSectionsChanged;
                this.viewModel = value;

                if (viewModel != null)
                {
                    // Going through the Style setter refreshes the colours and drawing tools for
                    // the new model.
                    this.Style = this.viewModel.Style;
                    this.Font = Style.Font;
                    this.mainBlock.RenderContext = this.viewModel.RenderItemMain;
                    this.headerBlock.RenderContext = this.viewModel.RenderItemHeader;
                    this.tradeSystemsBlock.RenderContext = this.viewModel.RenderTradeSystemsManagement;
                    this.horizontalAxisBlock.RenderContext = this.viewModel.RenderItemHAxis;
                    this.verticalAxisBlock.RenderContext = this.viewModel.RenderItemVAxis;

                    // Each AddSection call splits heights evenly again and re-runs layout, so
                    // heights are only final after this loop.
                    foreach (var item in viewModel.RenderSections) 
                        this.AddSection(item);

                    // Saved heights replace the even split only when their count equals the
                    // section count; otherwise the values from ResetSectionHeights stay. For
                    // example, a saved 0.002 is raised to 0.01.
                    if (this.ViewProperties != null)
                    {
                        if (this.ViewProperties.SectionsRelativeHeights != null)
                        {
                            if (sections.Count == this.ViewProperties.SectionsRelativeHeights.Length)
                            {
                                for (var index = 0; index < sections.Count; index++)
                                {
                                    sections[index].RelativeHeight = ViewProperties.SectionsRelativeHeights[index];
                                    if (sections[index].RelativeHeight < MinRelativeSectionHeight)
                                        sections[index].RelativeHeight = MinRelativeSectionHeight;
                                }
                            }
                        }
                    }

                    // Later Add, Remove and Replace changes to the collection reach
                    // OnRenderSectionsChanged.
                    viewModel.RenderSections.CollectionChanged += this.OnRenderSectionsChanged;
                }

                // Also runs when the new model is null, laying out the fixed blocks with no
                // sections.
                this.ArrangeBlocks();
            }
        }
        /// <summary>
        /// The main block's VisibleLogicRect as a double-valued Rect; BodyRectangle gives its
        /// integer BlockBounds instead.
        /// </summary>
        public Rect BodyRect
        {
            get
            {
                return this.mainBlock.VisibleLogicRect;
            }
        }
        public Rectangle BodyRectangle
        {
            get
            {
                return this.mainBlock.BlockBounds;
            }
        }
        /// <summary>
        /// The target's list ends up holding the same block instances as the source's list, not
        /// copies. The target then takes this control's style, which refreshes the tools of those
        /// blocks too. The target's fixed block fields and sections are left untouched.
        /// </summary>
        public ChartRenderControl CopyBlocksTo(ChartRenderControl source, ChartRenderControl target)
        {
            // All of the target's blocks are removed before the source blocks are added.
            target.renderBlocks.Clear();
            target.renderBlocks.AddRange(source.renderBlocks);
            target.Style = this.Style;
            return target;
        }
        /// <summary>
        /// Creates the five fixed blocks with an empty Guid and lists them in paint order: axes
        /// first, then main, trade systems and header. A second call would append a second set, so
        /// callers check blocksInitialized before calling it.
        /// </summary>
        public void InitializeRenderBlocks()
        {
            this.mainBlock = new ChartRenderBlock(this, Guid.Empty);
            this.headerBlock = new ChartRenderBlock(this, Guid.Empty);
            this.tradeSystemsBlock = new ChartRenderBlock(this, Guid.Empty);
            this.horizontalAxisBlock = new ChartRenderBlock(this, Guid.Empty);
            this.verticalAxisBlock = new ChartRenderBlock(this, Guid.Empty);

            this.renderBlocks.AddRange(new[] { this.horizontalAxisBlock, this.verticalAxisBlock, this.mainBlock, this.tradeSystemsBlock, this.headerBlock });

            this.blocksInitialized = true;
        }
        /// <summary>
        /// Replaces only the main block's context; the header, axes and sections keep theirs.
        /// </summary>
        public void SetMainRenderItem(Client.Contracts.IRenderItem renderItem)
        {
            this.mainBlock.RenderContext = renderItem;
        }
        internal void MoveSectionBorder(int sectionIndex, int newY)
        {
            // Lower limit for the moved border: the previous section's stored top, or the main
            // block's top when the first section's border moves.
            int secondSectionMinY;
            if (sectionIndex != 0)
            {
                secondSectionMinY = sections[sectionIndex - 1].UnregisterWindow;
            }
            else
            {
                var firstSectionY = this.mainBlock.ScreenRect;
                secondSectionMinY = (int)firstSectionY.Y;
            }

            int firstSectionMaxY;
            // Upper limit: the next section's stored top, or the horizontal axis top for the last
            // section.
            if (sectionIndex != sections.Count - 1)
            {
                firstSectionMaxY = sections[sectionIndex + 1].UnregisterWindow;
            }
            else
            {
                var secondSectionY = this.horizontalAxisBlock.ScreenRect;
                firstSectionMaxY = (int)secondSectionY.Y;
            }

            // Clamps newY to keep at least MinSectionHeight pixels on each side. For example, with
            // the main top at 1 and the axis at 386, a single section's border asked for 390 is
            // set to 381, and one asked for 3 is set to 6.
            if (newY < secondSectionMinY + MinSectionHeight)
                newY = secondSectionMinY + MinSectionHeight;
            if (newY > firstSectionMaxY - MinSectionHeight)
                newY = firstSectionMaxY - MinSectionHeight;

            sections[sectionIndex].UnregisterWindow = newY;

            // The span from the main block's top to the axis top is the total that every relative
            // height is measured against here.
            var xDisp = this.horizontalAxisBlock.ScreenRect;
            double xDisp2 = xDisp.Y;
            var xDisp3 = this.mainBlock.ScreenRect;

            var height = xDisp2 - xDisp3.Y;

            // Each section's relative height becomes its pixel span divided by that total.
            // Example: with main top 1 and axis top 386 the total is 385, and a section from 269
            // to 386 gets 117/385 ≈ 0.304. The int difference divided by a double gives a double.
            for (int index = 0; index < sections.Count; index++)
            {
                int systemy;
                if (index != sections.Count - 1)
                {
                    systemy = sections[index + 1].UnregisterWindow;
                }
                else
                {
                    var bitmapy = this.horizontalAxisBlock.ScreenRect;
                    systemy = (int)bitmapy.Y;
                }
                firstSectionMaxY = systemy;

                sections[index].RelativeHeight = (firstSectionMaxY - sections[index].UnregisterWindow) / height;
                if (sections[index].RelativeHeight < MinRelativeSectionHeight)
                    sections[index].RelativeHeight = MinRelativeSectionHeight;
            }

            // Keeps the stored tops, so only the main area's height follows the first section's
            // new top.
            this.ArrangeBlocks(true);
        }

        protected override void OnPaint(PaintEventArgs pe)
        {
            // Blocks may not exist yet if painting comes before any resize.
            if (!this.blocksInitialized)
            {
                this.InitializeRenderBlocks();
            }

            //Это странно, но рисовать очень тяжело, поэтому эта констуркция для того чтобы показывать ошибки отрисовки в логе.
            try
            {
                pe.Graphics.SmoothingMode = SmoothingMode.HighSpeed; //Чтобы были углы нормально отрисованы.

                // Blocks with empty bounds, as before the first layout, are skipped. Each other
                // block is clipped to its own bounds and is given the paint clip rectangle
                // converted to a Rect.
                foreach (var eInstance in this.renderBlocks)
                {
                    var rect = eInstance.BlockBounds;
                    if (!rect.IsEmpty)
                    {
                        pe.Graphics.SetClip(eInstance.BlockBounds);
                        eInstance.PaintBlock(ToRect(pe.ClipRectangle), pe.Graphics);
                    }
                }
            }
            catch (Exception e)
            {
                // An exception in one block stops the remaining blocks for this paint, but the
                // frame drawing below still runs.
                Logger.Error(ExceptionsTexts.Chart.Drawing.Drawing + ":\r\n" + ExceptionsTexts.Chart.Drawing.ExceptionWrapper(e), e);
            }

            // Restores the full paint clip, since the loop left it set to the last block's bounds.
            pe.Graphics.SetClip(pe.ClipRectangle);

            //А здесь происходит собственно отрисовка.
            Rectangle systemRect = this.mainBlock.BlockBounds;
            // Shifted one pixel up and left so the frame line sits just outside the block's
            // top-left edge; width and height are unchanged.
            systemRect = new Rectangle(systemRect.X - 1, systemRect.Y - 1, systemRect.Width, systemRect.Height);

            // The blocks have already painted by this point, so without a view model only the
            // frames and the marker are skipped.
            if (viewModel == null)
            {
                Logger.Error(ExceptionsTexts.Chart.Drawing.NullViewModel);
                return;
            }

            pe.Graphics.DrawRectangle(viewModel.IsActive ? this.Style.ActiveFramePen : this.Style.FramePen, systemRect);

            // An active view model uses ActiveFramePen for both the outer frame and the section
            // frames.
            var framePen = this.viewModel.IsActive ? this.Style.ActiveFramePen : this.Style.FramePen;
            foreach (var section in this.sections)
            {
                if (!section.IsShowed) continue;

                // Each visible section gets the same one-pixel-offset frame. A three-pixel stub to
                // the right of its top corner marks max scale as enabled, and one at its bottom
                // corner marks min scale.
                var rect = section.MainRenderBlock.BlockBounds;
                rect = new Rectangle(rect.X - 1, rect.Y - 1, rect.Width, rect.Height);
                pe.Graphics.DrawRectangle(framePen, rect);
                //Вертикальные полоски при широком графике.
                if (section.IsMaxScaleEnabled)
                    pe.Graphics.DrawLine(framePen, rect.Right, rect.Top, rect.Right + 3, rect.Top);
                if (section.IsMinScaleEnabled)
                    pe.Graphics.DrawLine(framePen, rect.Right, rect.Bottom, rect.Right + 3, rect.Bottom);
            }

            // Tick charts have no data end marker, so drawing stops before it.
            if (IsTickChartMode)
            {
                return;
            }

            // Clipping to the main block keeps the marker from spilling onto the axes.
            pe.Graphics.SetClip(this.mainBlock.BlockBounds);

            // The marker's X is a fraction of the main width. For example, left 0, width 500 and
            // DataEndMarkerPos 0.8 give 400, so the triangle points down from (395, top+1) and
            // (405, top+1) to (400, top+6). This reads through controller, so it must be set.
            var positonX = (int)(systemRect.Left + systemRect.Width * this.controller.Control.DataEndMarkerPos);
            int positonY = systemRect.Top;

            var markerPoints = new[]
            {
                new System.Drawing.Point(positonX - 5, positonY + 1),
                new System.Drawing.Point(positonX, positonY + 6),
                new System.Drawing.Point(positonX + 5, positonY + 1)
            };

            pe.Graphics.FillPolygon(Style.Foreground, markerPoints);

            // The optional line runs from the triangle's tip to the bottom of the frame.
            if (this.controller.Control.MarkerLine)
            {
                pe.Graphics.DrawLine(Style.FramePen, positonX, positonY + 6, positonX, systemRect.Bottom);
            }
        }

        /// <summary>
        /// Resize can arrive before the first paint, so the blocks are created here if needed.
        /// Layout is then redone from relative heights without keeping stored positions.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (!this.blocksInitialized)
                this.InitializeRenderBlocks();

            this.ArrangeBlocks();
            base.OnResize(e);
        }
        /// <summary>
        /// AttachOutline, OpenQueue, SortSolution and ReRender below only forward to ArrangeBlocks,
        /// SetMainRenderItem, MoveSectionBorder and Invalidate.
        /// </summary>
        internal void AttachOutline(bool keepSectionPositions) => ArrangeBlocks(keepSectionPositions);

        public int VRulerWidth => VerticalAxisWidth;

        public int HRulerHeight => HorizontalAxisHeight;

        public void OpenQueue(Client.Contracts.IRenderItem renderItem) => SetMainRenderItem(renderItem);

        internal void SortSolution(int sectionIndex, int newY) => MoveSectionBorder(sectionIndex, newY);

        internal void ReRender() => Invalidate();

        internal void ArrangeBlocks(bool keepSectionPositions = false)
        {
            // Only visible sections count; the main area takes the remaining share, 1 -
            // totalRelHeight.
            var totalRelHeight = this.sections.Sum(section => section.IsShowed ? section.RelativeHeight : 0);

            // Below 81 pixels high or 56 wide nothing moves, and every block keeps its last
            // rectangle.
            if (this.ClientRectangle.Height > 80 && this.ClientRectangle.Width > 55)
            {
                int selectionPanelHeight;
                bool b = IsTickChartMode;

                selectionPanelHeight = this.HorizontalAxisHeight;
                if (b)
                    selectionPanelHeight = 0;

                int rowsCount = this.sections.Count(section => section.IsShowed);
                // Usable height is the client height minus vertical padding, the axis strip and
                // one pixel. Example: height 400, no padding, not in tick mode: 400 - 14 - 1 =
                // 385.
                int totalRenderingHeight = this.ClientRectangle.Height - this.Padding.Top - this.Padding.Bottom - selectionPanelHeight - 1;
                // With keepSectionPositions and at least one visible section, the main area ends
                // at the first section's stored top; otherwise its share is computed. Continuing
                // the example, one section at 0.3 gives (int)(385 * 0.7) = 269.
                int yCoord = keepSectionPositions && rowsCount > 0 ? sections[0].UnregisterWindow : (int)(totalRenderingHeight * (1 - totalRelHeight));
                // Leaves a three-pixel gap above the first section when any section exists, so the
                // main height is 266 in the example. A negative result is replaced by 3.
                int sectionHeight = yCoord - (sections.Count > 0 ? 3 : (0));
                if (sectionHeight < 0)
                    sectionHeight = 3;

                // Width left for the plot after padding, the vertical axis and one pixel.
                int sectionWidth = this.ClientRectangle.Width - this.Padding.Right - this.Padding.Left - this.VerticalAxisWidth - 1;

                // Main, header and trade systems share one rectangle, inset one pixel from the
                // padding edge.
                var mainRect = new Rect(1 + this.Padding.Left, 1 + this.Padding.Top, sectionWidth, sectionHeight);
                this.mainBlock.UpdateRectangle(mainRect);
                this.headerBlock.UpdateRectangle(mainRect);
                this.tradeSystemsBlock.UpdateRectangle(mainRect);

                // The axis strip's top is the height minus Padding.Top minus the strip height, for
                // example 400 - 0 - 14 = 386. Its width spans the plot without the one-pixel trim.
                var horizontalAxisRect = new Rect(1 + this.Padding.Left, this.ClientRectangle.Height - this.Padding.Top - selectionPanelHeight, this.ClientRectangle.Width - this.Padding.Right - this.Padding.Left - this.VerticalAxisWidth, selectionPanelHeight);
                this.horizontalAxisBlock.UpdateRectangle(horizontalAxisRect);

                int axisX = this.ClientRectangle.Width - this.Padding.Left - this.VerticalAxisWidth;
                // The vertical axis is placed beside the main area with the same top and height.
                this.verticalAxisBlock.UpdateRectangle(new Rect(axisX, 1 + this.Padding.Top, this.VerticalAxisWidth, sectionHeight));

                // The controller receives the new main rectangle, so this needs a controller to be
                // set.
                this.controller.IncreaseServer(mainRect);

                int secionY = 0;
                // Each visible section starts at yCoord and stores it in UnregisterWindow, then
                // yCoord advances to the next start. Hidden sections are skipped without advancing
                // yCoord.
                for (int index = 0; index < sections.Count; index++)
                {
                    var section = sections[index];
                    if (!section.IsShowed) continue;
                    section.UnregisterWindow = yCoord;
                    int nextsecionY;
                    // The next start comes from the relative height, unless positions are kept and
                    // a following section exists; then that section's stored top is used. Example:
                    // 385 * 0.3 = 115.5 truncates to 115, so the next start is 384.
                    if (!keepSectionPositions || sections.Count <= index + 1)
                    {
                        nextsecionY = (int)(totalRenderingHeight * section.RelativeHeight) + yCoord;
                    }
                    else
                    {
                        nextsecionY = sections[index + 1].UnregisterWindow;
                    }

                    // The last section in the list stretches to the axis top whatever its relative
                    // height, for example 386 - 269 = 117. A span of zero or less becomes 5.
                    if (index == sections.Count - 1)
                    {
                        secionY = (int)horizontalAxisRect.Y - yCoord;
                        if (secionY <= 0)
                            secionY = 5;
                    }
                    else
                    {
                        // Other sections leave a two-pixel gap below them. A span under 2 is first
                        // added to the next start and then set to 2.
                        secionY = nextsecionY - yCoord - 2;
                        if (secionY < 2)
                        {
                            nextsecionY += secionY;
                            secionY = 2;
                        }
                    }

                    // The section's main block and each extra block share this rectangle; its axis
                    // block gets the same vertical span at axisX.
                    var sectionRect = new Rect(this.Padding.Left + 1, yCoord, sectionWidth, secionY);
                    section.MainRenderBlock.UpdateRectangle(sectionRect);
                    section.AxisRenderBlock.UpdateRectangle(new Rect(axisX, yCoord, this.VerticalAxisWidth, secionY));

                    for (int subRenIndx = 0; subRenIndx < section.Blocks.Count; subRenIndx++)
                    {
                        section.Blocks[subRenIndx].UpdateRectangle(sectionRect);
                    }
                    yCoord = nextsecionY;
                }
            }
        }
        private void OnRenderSectionsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add, Remove and Replace are handled; any other action, such as Reset or Move,
            // changes nothing here. Replace passes the new items and matches them by Id.
            if (e.Action == NotifyCollectionChangedAction.Add)
                foreach (Client.Contracts.ChartRenderSection newItem in e.NewItems)
                    AddSection(newItem);

            if (e.Action == NotifyCollectionChangedAction.Remove)
                foreach (Client.Contracts.ChartRenderSection oldItem in e.OldItems)
                    RemoveSection(oldItem);

            if (e.Action == NotifyCollectionChangedAction.Replace)
                foreach (Client.Contracts.ChartRenderSection newItem in e.NewItems)
                    ReplaceSection(newItem);
        }
        private void ClearSections()
        {
            // Disposes each section and removes its blocks from the paint list; the five fixed
            // blocks stay.
            foreach (var section in this.sections)
            {
                section.Dispose();

                var flag1 = this.renderBlocks.Remove(section.MainRenderBlock);
                var flag2 = this.renderBlocks.Remove(section.AxisRenderBlock);

                foreach (var subRender in section.Blocks)
                {
                    var flag3 = this.renderBlocks.Remove(subRender);
                }
            }
            this.sections.Clear();
        }
        private void AddSection(Client.Contracts.ChartRenderSection renderSection)
        {
            // The 0.2 given to the new section is overwritten straight away by
            // ResetSectionHeights. Its blocks are appended as main, extra blocks and then axis, so
            // they paint after the fixed blocks.
            renderSection.versionList += this.OnIndicatorsLinked;
            var section = new ChartControlSection(this, this.controller, renderSection, 0.2);
            this.sections.Add(section);
            this.renderBlocks.Add(section.MainRenderBlock);
            this.renderBlocks.AddRange(section.Blocks);
            this.renderBlocks.Add(section.AxisRenderBlock);

            this.ResetSectionHeights();

            this.ArrangeBlocks();
        }
        private void OnIndicatorsLinked(object sender, Client.Contracts.IndicatorsLinkedEventArgs e)
        {
            // Passes only the two header strings through; the sender is not used.
            this.LinkIndicatorScales(e.OwnerIndicatorHeader, e.MaIndicatorHeader);
        }
        private void RemoveSection(Client.Contracts.ChartRenderSection renderSection)
        {
            // Sections are matched by reference here. The handler is detached even when no section
            // matches. On a match, heights are split evenly again, so earlier border moves are
            // lost.
            renderSection.versionList -= this.OnIndicatorsLinked;

            var section = this.sections.FirstOrDefault(item => ReferenceEquals(item.RenderSection, renderSection));

            if (section != null)
            {
                section.Dispose();
                this.sections.Remove(section);

                var flag1 = this.renderBlocks.Remove(section.MainRenderBlock);
                var flag2 = this.renderBlocks.Remove(section.AxisRenderBlock);

                foreach (var subRender in section.Blocks)
                {
                    var flag3 = this.renderBlocks.Remove(subRender);
                }
                this.ResetSectionHeights();

                this.ArrangeBlocks();
            }
        }
        private void ReplaceSection(Client.Contracts.ChartRenderSection renderSection)
        {
            renderSection.versionList += this.OnIndicatorsLinked;

            // Matched by Id rather than by reference. The new section takes the old one's index,
            // relative height and stored top, and its blocks go to the end of the paint list.
            // Heights are not reset, and layout keeps the stored positions.
            var section = this.sections.FirstOrDefault(item => item.RenderSection.Id == renderSection.Id);

            if (section != null)
            {
                section.Dispose();

                var flag1 = this.renderBlocks.Remove(section.MainRenderBlock);
                var flag2 = this.renderBlocks.Remove(section.AxisRenderBlock);

                foreach (var subRender in section.Blocks)
                {
                    var flag3 = this.renderBlocks.Remove(subRender);
                }

                var position = this.sections.IndexOf(section);
                var newSection = new ChartControlSection(this, this.controller, renderSection, section.RelativeHeight);
                newSection.UnregisterWindow = section.UnregisterWindow;
                
                this.sections[position] = newSection;

                this.renderBlocks.Add(newSection.MainRenderBlock);
                this.renderBlocks.AddRange(newSection.Blocks);
                this.renderBlocks.Add(newSection.AxisRenderBlock);

                this.ArrangeBlocks(true);
            }
        }
        /// <summary>
        /// Корректируем относительные габариты панелей с индикторов.
        /// </summary>
        private void ResetSectionHeights()
        {
            if (this.sections.Count == 0)
                return;

            // The total share grows by 0.1 per section up to three. One section gets 0.3, two get
            // 0.4 split as 0.2 each, and three or more share 0.5, so five sections get 0.1 each.
            // Hidden sections are included in the count.
            double displayRelativeHeight = 1 - 0.8 + Math.Min(this.sections.Count, 3) * 0.1;

            this.sections.ForEach(section => section.RelativeHeight = displayRelativeHeight / this.sections.Count);
        }
        /// <summary>
        /// Converts the integer GDI rectangle into a double-valued Rect with the same position and
        /// size.
        /// </summary>
        private static Rect ToRect(Rectangle rectangle)
        {
            return new Rect(rectangle.X, rectangle.Y, rectangle.Width, rectangle.Height);
        }

        public void SetColorScheme(
            ThemeManager.ColorSchemeName colorSchemeName, int styleIndex = 0)
        {
            // Goes through the Style setter, so it has the same need for a view model and created
            // blocks.
            this.Style = new ChartStyle(colorSchemeName, styleIndex);
        }

        private void InitializeComponent()
        {
            this.components = new Container();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.NotifyMouseEnter();
            base.OnMouseEnter(e);
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            // A middle click reports the same enter as moving the pointer in. NotifyMouseEnter
            // does nothing unless both a manager and a model are set.
            if (e.Button == MouseButtons.Middle)
            {
                this.NotifyMouseEnter();
            }

            base.OnMouseClick(e);
        }
        private void NotifyMouseEnter()
        {
            if (ViewManager != null && viewModel != null)
                ViewManager.MouseEnter(viewModel);
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            // Reports the leave only when both a manager and a view model are set.
            if (ViewManager != null)
                if (viewModel != null)
                    ViewManager.MouseLeave(viewModel);

            base.OnMouseLeave(e);
        }

        private void LinkIndicatorScales(string ownerHeader, string maHeader)
        {
            // Candidates are blocks whose render context is a ReferenceService or a
            // BuilderFactory. The first candidate whose indicator header contains each string is
            // chosen, so headers are matched by substring and the earliest match in the list wins.
            var indicatorHeads =
                this.renderBlocks.Where(eInstnce => eInstnce.RenderContext is ReferenceService)
                                .Union(this.renderBlocks.Where(eInstnce => eInstnce.RenderContext is BuilderFactory))
                                .ToList();
            if (!indicatorHeads.Any())
            {
                return;
            }

            var renderer = indicatorHeads.FirstOrDefault(eInstance => ((ReferenceService)eInstance.RenderContext).Indicator.Header.Contains(ownerHeader));
            var tickRenderer = indicatorHeads.FirstOrDefault(eInstance => ((ReferenceService)eInstance.RenderContext).Indicator.Header.Contains(maHeader));

            // When either block is missing nothing changes.
            if (renderer == null || tickRenderer == null)
            {
                return;
            }

            int tickBlockIndex = this.renderBlocks.IndexOf(tickRenderer);
            // Copies the owner's X and Y rates and origins into the other block's converter, so
            // both draw on the same scale.
            this.renderBlocks[tickBlockIndex].CoordinateConverter.XRate = renderer.CoordinateConverter.XRate;
            this.renderBlocks[tickBlockIndex].CoordinateConverter.YRate = renderer.CoordinateConverter.YRate;
            this.renderBlocks[tickBlockIndex].CoordinateConverter.OriginX = renderer.CoordinateConverter.OriginX;
            this.renderBlocks[tickBlockIndex].CoordinateConverter.OriginY = renderer.CoordinateConverter.OriginY;
        }

        protected override void Dispose(bool disposing)
        {
            // The fixed blocks exist only after initialization. The controller is disposed here
            // along with the control, then every block in the paint list, and the components
            // container only when disposing is true.
            if (this.blocksInitialized)
            {
                this.mainBlock.Dispose();
                this.headerBlock.Dispose();
                this.tradeSystemsBlock.Dispose();
                this.horizontalAxisBlock.Dispose();
                this.verticalAxisBlock.Dispose();
            }
            if (this.controller != null)
                this.controller.Dispose();
            foreach (ChartRenderBlock e in this.renderBlocks)
            {
                e.Dispose();
            }

            if (disposing && components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
