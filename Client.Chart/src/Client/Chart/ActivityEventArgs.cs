/*
 * Trade activity is drawn on a chart: marker bitmaps are built from the chart view model's style
 * colors, then each trade's line and its open and close markers are drawn onto an
 * IChartDrawingSurface. PublishProject reads both image arrays that ResolveAddin creates, and
 * SearchStream walks those same arrays. PublishProject makes several passes over one list of
 * FunctionType items. It draws lines grouped by ExecutionRule, then the line and hover markers of
 * one item matched against selectedId, then the default markers of the other items. A margin
 * computed at the start is kept in CircleSizeRealBounds and widens the range that the passes test
 * against.
 */
namespace Client.Chart
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Windows;
    using Client.Contracts;
    using GarsaVik.Client.ViewModel.Chart;
    using GarsaVik.Model.Trade;
    using Point = System.Drawing.Point;

    /// <summary>
    /// Holds two parallel sets of three marker images, indexed 0 for buy rules, 1 for sell rules
    /// and 2 for the close marker, plus the margin from the latest PublishProject call.
    /// </summary>
    public sealed class ActivityEventArgs
    {
        public const int versionList = 9;
        /// <summary>
        /// Three images drawn for items that fail the NodeEditor test against selectedId; null
        /// until ResolveAddin runs.
        /// </summary>
        private Image[] defaultImages;
        /// <summary>
        /// Same slot layout as defaultImages but with the highlighted circle fill, used only by the
        /// selected pass.
        /// </summary>
        private Image[] hoverImages;
        /// <summary>
        /// Margin in the units of dataBounds, recomputed on each PublishProject call.
        /// </summary>
        private double circleSizeRealBounds;

        public ActivityEventArgs()
        {
        }

        public Image[] ImgsDefaultPositions
        {
            get
            {
                return this.defaultImages;
            }
            private set
            {
                this.defaultImages = value;
            }
        }

        public Image[] ImgsHoverPositions
        {
            get
            {
                return this.hoverImages;
            }
            private set
            {
                this.hoverImages = value;
            }
        }

        /// <summary>
        /// Draws one 18 by 18 marker: a filled square with a border, then a filled and outlined
        /// triangle. Each brush, pen and the Graphics are disposed in finally blocks even if a
        /// drawing call throws; the returned bitmap is not disposed here, so the caller owns it.
        /// </summary>
        private static Image CreateMarkerImage(Color background, Color border, Color triangleFill, Color triangleLine, bool pointLeft = false)
        {
            // The 32-bit ARGB format keeps an alpha channel, so the alpha of the converted colors
            // is stored in the pixels.
            var image = new Bitmap(18, 18, PixelFormat.Format32bppArgb);
            var graphics = Graphics.FromImage(image);
            try
            {
                var brush = new SolidBrush(background);
                try
                {
                    graphics.FillRectangle(brush, 0, 0, 18, 18);
                }
                finally
                {
                    if (brush != null) ((IDisposable)brush).Dispose();
                }
                var pen = new Pen(border);
                try
                {
                    graphics.DrawRectangle(pen, 0, 0, 18, 18);
                }
                finally
                {
                    if (pen != null) ((IDisposable)pen).Dispose();
                }
                // By default the tip sits at (12,9) and the base at x = 7 from y = 4 to y = 14, so
                // the triangle points right; with pointLeft the tip moves to (6,9) and the base to
                // x = 11, a mirror image around x = 9, the square's centre.
                Point[] yadda;
                if (pointLeft)
                {
                    yadda = new[] { new Point(6, 9), new Point(11, 14), new Point(11, 4), };
                }
                else
                {
                    yadda = new[] { new Point(12, 9), new Point(7, 14), new Point(7, 4), };
                }
                // The triangle is filled before its outline is drawn, so the outline stays on top
                // of the fill edge.
                var brush2 = new SolidBrush(triangleFill);
                try
                {
                    graphics.FillPolygon(brush2, yadda);
                }
                finally
                {
                    if (brush2 != null) ((IDisposable)brush2).Dispose();
                }
                var pen2 = new Pen(triangleLine);
                try
                {
                    graphics.DrawPolygon(pen2, yadda);
                }
                finally
                {
                    if (pen2 != null) ((IDisposable)pen2).Dispose();
                }
            }
            finally
            {
                if (graphics != null) ((IDisposable)graphics).Dispose();
            }
            return image;
        }

        /// <summary>
        /// Builds a System.Drawing color by passing four values read from the WPF color to
        /// CommandQueue.FreeDatabase; each reader receives the color by ref.
        /// </summary>
        private static Color ToDrawingColor(System.Windows.Media.Color color)
        {
            return CommandQueue.FreeDatabase(StubScope.FreeDatabase(ref color), ComponentProvider.FreeDatabase(ref color), QueueCollection.FreeDatabase(ref color), ActivatorAttribute.FreeDatabase(ref color));
        }

        /// <summary>
        /// Replaces both image arrays with new bitmaps made from viewModel.Style, so the markers
        /// carry the style colors at the time of the call and show later style changes only after
        /// another call.
        /// </summary>
        public void ResolveAddin(IChartViewModel viewModel)
        {
            var style = viewModel.Style;
            // Slot 0 takes the buy triangle colors, slot 1 the sell colors and slot 2 the close
            // colors with a left-pointing triangle; all three share the normal circle fill and
            // circle line colors.
            this.ImgsDefaultPositions = new Image[3];
            this.ImgsDefaultPositions[0] = ActivityEventArgs.CreateMarkerImage(ActivityEventArgs.ToDrawingColor(style.HistoryCircleFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryCircleLineStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleBuyFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleBuyLineStyle.Color));
            this.ImgsDefaultPositions[1] = ActivityEventArgs.CreateMarkerImage(ActivityEventArgs.ToDrawingColor(style.HistoryCircleFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryCircleLineStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleSellFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleSellLineStyle.Color));
            this.ImgsDefaultPositions[2] = ActivityEventArgs.CreateMarkerImage(ActivityEventArgs.ToDrawingColor(style.HistoryCircleFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryCircleLineStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleCloseFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleCloseLineStyle.Color), true);
            // The hover set repeats the same three slots and triangle colors but takes its circle
            // fill from HistoryCircleFillStyleHl, while the border still comes from
            // HistoryCircleLineStyle.
            this.ImgsHoverPositions = new Image[3];
            this.ImgsHoverPositions[0] = ActivityEventArgs.CreateMarkerImage(ActivityEventArgs.ToDrawingColor(style.HistoryCircleFillStyleHl.Color), ActivityEventArgs.ToDrawingColor(style.HistoryCircleLineStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleBuyFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleBuyLineStyle.Color));
            this.ImgsHoverPositions[1] = ActivityEventArgs.CreateMarkerImage(ActivityEventArgs.ToDrawingColor(style.HistoryCircleFillStyleHl.Color), ActivityEventArgs.ToDrawingColor(style.HistoryCircleLineStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleSellFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleSellLineStyle.Color));
            this.ImgsHoverPositions[2] = ActivityEventArgs.CreateMarkerImage(ActivityEventArgs.ToDrawingColor(style.HistoryCircleFillStyleHl.Color), ActivityEventArgs.ToDrawingColor(style.HistoryCircleLineStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleCloseFillStyle.Color), ActivityEventArgs.ToDrawingColor(style.HistoryTriangleCloseLineStyle.Color), true);
        }

        /// <summary>
        /// Passes each of the six images, default ones first, to CommandFactory.FreeDatabase; the
        /// arrays keep their references, and a call before ResolveAddin throws
        /// NullReferenceException because foreach reads a null array.
        /// </summary>
        public void SearchStream()
        {
            foreach (var image in this.ImgsDefaultPositions)
            {
                CommandFactory.FreeDatabase(image);
            }
            foreach (var image2 in this.ImgsHoverPositions)
            {
                CommandFactory.FreeDatabase(image2);
            }
        }

        /// <summary>
        /// Margin from the latest PublishProject call; it stays 0 until the first call.
        /// </summary>
        public double CircleSizeRealBounds
        {
            get
            {
                return this.circleSizeRealBounds;
            }
            private set
            {
                this.circleSizeRealBounds = value;
            }
        }

        /// <summary>
        /// Draws the trades in functions in five ordered passes: BuyLimit lines, SellLimit lines,
        /// lines for the stop and close rules, the selected item's line and hover markers, and last
        /// the default markers. Every line is issued before the default markers, and each line pass
        /// sets its own style first.
        /// </summary>
        public void PublishProject(Rect dataBounds, Rect screenBounds, IChartDrawingSurface view, List<FunctionType> functions, IChartViewModel viewModel, Guid selectedId, bool isHistory = true)
        {
            // The constant 9, half the 18-pixel marker side, is divided by the ControlTable value
            // of screenBounds and multiplied by that of dataBounds; with 900 and 30 the margin is
            // 9 / 900 * 30 = 0.3.
            CircleSizeRealBounds = 9d / ControlTable.FreeDatabase(ref screenBounds) * ControlTable.FreeDatabase(ref dataBounds);
            // Both ends of the tested range are widened by the margin: with DomainStack giving 10,
            // StubFactory giving 20 and a margin of 0.3, items are tested against 9.7 and 20.3.
            var left = DomainStack.FreeDatabase(ref dataBounds) - CircleSizeRealBounds;
            var right = StubFactory.FreeDatabase(ref dataBounds) + CircleSizeRealBounds;
            // When isHistory is false, the first three passes all use TradePositionLineStyle
            // instead of the history styles.
            view.SetDrawingTools(isHistory ? viewModel.Style.HistoryLineBuyStyle : viewModel.Style.TradePositionLineStyle, false);
            var item = default(FunctionType);

            using (var enumerator = functions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;

                    // In the first pass, only BuyLimit items that fail the NodeEditor test against
                    // selectedId get a line.
                    if (item.logDisposed == ExecutionRule.BuyLimit)
                    {
                        // With left 9.7 and right 20.3, an item whose open value is 5 and close
                        // value is 12 still gets a segment, while one whose open value is 21 gets
                        // none.
                        if (!NodeEditor.FreeDatabase(item.versionList, selectedId))
                        {
                            var open = item.@lock;
                            var close = item.childLog;

                            // When this test on the close point passes, DrawHorizontalLine is drawn from
                            // the open point across the whole widened range. Otherwise a segment
                            // is drawn, but only if the trade overlaps the range.
                            if (AddinProvider.FreeDatabase(PathManager.FreeDatabase(ref close)))
                            {
                                view.DrawHorizontalLine(MemoryEditor.FreeDatabase(ref open), left, right);
                            }
                            else if (PathManager.FreeDatabase(ref close) > left && PathManager.FreeDatabase(ref open) < right)
                                view.DrawLineSegment(item.@lock, item.childLog, true);


                        }
                    }
                }
            }

            // The second pass repeats the first for SellLimit items with the sell line style,
            // using the same id test and the same choice between a horizontal line and a segment.
            view.SetDrawingTools(isHistory ? viewModel.Style.HistoryLineSellStyle : viewModel.Style.TradePositionLineStyle, false);

            using (var enumerator = functions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;

                    if (item.logDisposed == ExecutionRule.SellLimit)
                    {
                        if (!NodeEditor.FreeDatabase(item.versionList, selectedId))
                        {
                            var open = item.@lock;
                            var close = item.childLog;

                            if (AddinProvider.FreeDatabase(PathManager.FreeDatabase(ref close)))
                            {
                                view.DrawHorizontalLine(MemoryEditor.FreeDatabase(ref open), left, right);
                            }
                            else if (PathManager.FreeDatabase(ref close) > left && PathManager.FreeDatabase(ref open) < right)
                                view.DrawLineSegment(item.@lock, item.childLog, true);
                        }
                    }
                }
            }
            // In the third pass, the four stop and close rules share one style: the highlighted
            // trade-position style in history mode.
            view.SetDrawingTools(isHistory ? viewModel.Style.TradePositionLineStyleHl : viewModel.Style.TradePositionLineStyle, false);

            using (var enumerator = functions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;

                    if (item.logDisposed == ExecutionRule.BuyStopLimit
                        || item.logDisposed == ExecutionRule.BuyClose
                        || item.logDisposed == ExecutionRule.SellStop
                        || item.logDisposed == ExecutionRule.SellClose)
                    {
                        // This pass draws items for which
                        // IconConverter.FreeDatabase(item.versionList, selectedId) holds, not
                        // those failing the NodeEditor test that the first two passes use.
                        if (IconConverter.FreeDatabase(item.versionList, selectedId))
                        {
                            var open = item.@lock;
                            var close = item.childLog;

                            if (AddinProvider.FreeDatabase(PathManager.FreeDatabase(ref close)))
                            {
                                view.DrawHorizontalLine(MemoryEditor.FreeDatabase(ref open), left, right);
                            }
                            else if (PathManager.FreeDatabase(ref close) > left && PathManager.FreeDatabase(ref open) < right)
                                view.DrawLineSegment(item.@lock, item.childLog, true);
                        }
                    }
                }
            }

            // The selected pass runs only when IconConverter.FreeDatabase holds for selectedId
            // against Guid.Empty, and the break stops it at the first item passing the NodeEditor
            // test, so at most one item gets hover markers.
            if (IconConverter.FreeDatabase(selectedId, Guid.Empty))
            {
                using (var enumerator = functions.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        item = enumerator.Current;

                        if (NodeEditor.FreeDatabase(item.versionList, selectedId))
                        {
                            var open = item.@lock;
                            var close = item.childLog;

                            // The open marker takes hover slot 0 for the three buy rules and slot
                            // 1 for any other rule; neither hover marker here is checked against
                            // left and right.
                            if (item.logDisposed == ExecutionRule.BuyLimit
                                || item.logDisposed == ExecutionRule.BuyStopLimit
                                || item.logDisposed == ExecutionRule.BuyClose)
                                view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref open), MemoryEditor.FreeDatabase(ref open), -9d, -9d), this.ImgsHoverPositions[0], true);
                            else
                                view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref open), MemoryEditor.FreeDatabase(ref open), -9d, -9d), this.ImgsHoverPositions[1], true);

                            // The close marker uses the same test on the close point that chooses
                            // between DrawHorizontalLine and DrawLineSegment. When the test passes, there is
                            // no separate close marker.
                            if (!AddinProvider.FreeDatabase(PathManager.FreeDatabase(ref close)))
                                view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref close), MemoryEditor.FreeDatabase(ref close), -9d, -9d), this.ImgsHoverPositions[2], true);

                            // Only BuyLimit gets the buy highlight line style; BuyStopLimit and
                            // BuyClose take the sell highlight style here, though their marker
                            // above used slot 0. This line also skips the range check used by the
                            // first three passes.
                            if (item.logDisposed == ExecutionRule.BuyLimit)
                                view.SetDrawingTools(isHistory ? viewModel.Style.HistoryLineBuyStyleHl : viewModel.Style.TradePositionLineStyleHl, false);
                            else
                                view.SetDrawingTools(isHistory ? viewModel.Style.HistoryLineSellStyleHl : viewModel.Style.TradePositionLineStyleHl, false);

                            // The line style set just above applies to this single line. Each
                            // earlier pass also sets its own style before drawing, so the order of
                            // SetDrawingTools and drawing calls matters.
                            if (AddinProvider.FreeDatabase(PathManager.FreeDatabase(ref close)))
                                view.DrawHorizontalLine(MemoryEditor.FreeDatabase(ref open), left, right);
                            else
                                view.DrawLineSegment(item.@lock, item.childLog, true);

                            break;
                        }
                    }
                }
            }

            // The last pass draws default markers after all lines, for every item that fails the
            // NodeEditor test.
            using (var enumerator = functions.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    item = enumerator.Current;

                    // Items passing the NodeEditor test are left out here, so their markers come
                    // only from the selected pass, and they get none when that pass is skipped.
                    if (NodeEditor.FreeDatabase(item.versionList, selectedId)) continue;

                    var open = item.@lock;
                    var close = item.childLog;

                    // An open marker is drawn only when the open value lies strictly between left
                    // and right, so with 9.7 and 20.3 those two values themselves are excluded.
                    // Any rule outside the six listed gets no open marker but still reaches the
                    // close check.
                    if (item.logDisposed == ExecutionRule.BuyLimit)
                    {
                        if (PathManager.FreeDatabase(ref open) > left && PathManager.FreeDatabase(ref open) < right)
                            view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref open), MemoryEditor.FreeDatabase(ref open), -9d, -9d), this.ImgsDefaultPositions[0], true);
                    }
                    else if (item.logDisposed == ExecutionRule.SellLimit)
                    {
                        if (PathManager.FreeDatabase(ref open) > left && PathManager.FreeDatabase(ref open) < right)
                            view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref open), MemoryEditor.FreeDatabase(ref open), -9d, -9d), this.ImgsDefaultPositions[1], true);
                    }
                    else if (item.logDisposed == ExecutionRule.SellStop
                        || item.logDisposed == ExecutionRule.SellClose)
                    {
                        if (PathManager.FreeDatabase(ref open) > left && PathManager.FreeDatabase(ref open) < right)
                            view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref open), MemoryEditor.FreeDatabase(ref open), -9d, -9d), this.ImgsDefaultPositions[1], true);
                    }
                    else if (item.logDisposed == ExecutionRule.BuyStopLimit
                        || item.logDisposed == ExecutionRule.BuyClose)
                    {
                        if (PathManager.FreeDatabase(ref open) > left && PathManager.FreeDatabase(ref open) < right)
                            view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref open), MemoryEditor.FreeDatabase(ref open), -9d, -9d), this.ImgsDefaultPositions[0], true);
                    }

                    // The close marker uses slot 2 and the same strict range test on the close
                    // value. It is skipped whenever the close point passes the AddinProvider test
                    // that picks a horizontal line.
                    if (!AddinProvider.FreeDatabase(PathManager.FreeDatabase(ref close)))
                    {
                        if (PathManager.FreeDatabase(ref close) > left && PathManager.FreeDatabase(ref close) < right)
                            view.DrawImageAt(new PointSegment(PathManager.FreeDatabase(ref close), MemoryEditor.FreeDatabase(ref close), -9d, -9d), this.ImgsDefaultPositions[2], true);
                    }
                }
            }
        }
    }
}
