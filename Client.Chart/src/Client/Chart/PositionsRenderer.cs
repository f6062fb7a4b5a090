/*
 * Draws trade position lines (open price labels, stop loss and take profit) and history markers on
 * a chart, and lets the user drag those lines with the mouse. A mouse handler (ConnectTemplate)
 * records the pointer and either updates the dragged price or finds the nearest position line for
 * hover. A timer tick promotes that candidate to the hovered position. PrintDevice starts a drag
 * on a line of the hovered position, and ConnectAddin ends it by publishing a
 * PositionLineMovedEvent. The fields modPos, modPosOperation and modPosPrice hold the drag state,
 * which HideDrive and DrawPositions read to draw the preview lines.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Client.Contracts;
using Common.UI.Styles;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.Contracts.Chart.ObjectModel;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.Contracts.ChartCore.Coordinates;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client;
using GarsaVik.Model.Trade;
using GarsaVik.UI.ChartCore.LayoutControls;
using Model;
using Model.Client;
using Point = System.Drawing.Point;
using System.Drawing;
using Rectangle = System.Drawing.Rectangle;
using Cursor = System.Windows.Forms.Cursor;

namespace Client.Chart
{
    internal sealed class PositionsRenderer : PackageSettings, IDisposable
    {
        private const string StopLossTag = "SL";
        private const string TakeProfitTag = "TP";
        private const int HitTolerance = 5;
        private readonly Timer hoverTimer;
        private readonly ImageEventArgs chartModel;
        private readonly IChartViewModel viewModel;
        private readonly IClientTradeProcessor userSession;
        private bool show;
        private bool showAtsPositions;
        private bool isMouseDown;
        /// <summary>
        /// Position id whose lines are drawn highlighted; it is set only from candidatePositionId
        /// when the hover timer ticks, so the highlight trails the pointer by one timer interval.
        /// </summary>
        private int hoveredPositionId;
        /// <summary>
        /// Nearest position id found by the latest pointer pass, or 0 when no line is within the
        /// 5-unit tolerance.
        /// </summary>
        private int candidatePositionId;
        private double hoverPrice;
        private bool isCursorClipped;
        /// <summary>
        /// Cursor clip captured in the constructor; every release of the drag clip restores this
        /// rectangle.
        /// </summary>
        private readonly Rectangle originalCursorClip;
        /// <summary>
        /// Position being dragged, or null when no drag is active; HideDrive draws the preview only
        /// while it is set.
        /// </summary>
        private ChartPositionInfo modPos;
        /// <summary>
        /// Which line of modPos is being dragged. It is not reset when a drag ends, so
        /// DrawPositions still sees the last value.
        /// </summary>
        private EmulatorLoader modPosOperation;
        /// <summary>
        /// Price under the pointer while dragging; it becomes the new line price when the drag
        /// ends.
        /// </summary>
        private double modPosPrice;
        private readonly ActivityEventArgs positionPainter;
        private readonly TradeLinePicker positionTracker;
        private System.Windows.Point lastMousePoint;
        private PathProvider lastChart;

        /// <summary>
        /// Drag modes. Any is an open-price line dragged without modifier keys, and the drag
        /// direction decides the target. StopLoss and TakeProfit are direct drags of those lines.
        /// PendingOrder (Ctrl held) moves only the open price. PendingTripleMode (Alt held) moves
        /// the open price and shifts stop loss and take profit by the same amount.
        /// </summary>
        internal enum EmulatorLoader
        {
            Any,
            StopLoss,
            PendingOrder,
            TakeProfit,
            PendingTripleMode
        }

        public PositionsRenderer(ImageEventArgs chartModel, IChartViewModel viewModel, IClientTradeProcessor userSession)
        {
            // The timer fires every 150 ms once started and keeps repeating until ConnectTemplate
            // stops it.
            hoverTimer = new Timer();
            hoverPrice = double.NaN;
            originalCursorClip = new Rectangle(Cursor.Clip.Location, Cursor.Clip.Size);
            positionPainter = new ActivityEventArgs();
            hoverTimer.Interval = 150;
            hoverTimer.Tick += OnHoverTimerTick;
            this.chartModel = chartModel;
            this.viewModel = viewModel;
            this.userSession = userSession;
            positionTracker = new TradeLinePicker(chartModel);
            positionPainter.ResolveAddin(this.viewModel);
        }

        public bool Show
        {
            get
            {
                return show;
            }
            set
            {
                show = value;
                // Calls TestToolbox so the new visibility takes effect.
                this.TestToolbox(EventArgs.Empty);
            }
        }

        public bool ShowAtsPositions
        {
            get
            {
                return showAtsPositions;
            }
            set
            {
                showAtsPositions = value;
                this.TestToolbox(EventArgs.Empty);
            }
        }

        public ChartPositionInfo ModPos
        {
            get
            {
                return modPos;
            }
        }

        public double ModPosPrice
        {
            get
            {
                return modPosPrice;
            }
        }

        internal EmulatorLoader ModPosOperationProp
        {
            get
            {
                return modPosOperation;
            }
        }

        /// <summary>
        /// Reports whether the current drag targets the stop loss. A StopLoss drag always does. An
        /// Any drag does when a buy is dragged below the reference price or a sell is dragged above
        /// it. The reference is the open price for pending orders and the current price otherwise.
        /// Example: a buy with current price 100 dragged to 98 gives true.
        /// </summary>
        private bool IsStopLossMove(ChartPositionInfo position)
        {
            var referencePrice = position.ExecutionRule.IsPending() ? position.OpenPrice : chartModel.CurrentPrice;
            if (modPosOperation != EmulatorLoader.StopLoss)
            {
                if (modPosOperation == EmulatorLoader.Any)
                {
                    return (modPosPrice < referencePrice && position.ExecutionRule.IsBuy()) || (modPosPrice > referencePrice && position.ExecutionRule.IsSell());
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Mirror of IsStopLossMove for take profit. A buy at current price 100 dragged to 102
        /// gives true. A price equal to the reference makes both checks false, so ConnectAddin
        /// treats the drag as a pending order move.
        /// </summary>
        private bool IsTakeProfitMove(ChartPositionInfo position)
        {
            var referencePrice = position.ExecutionRule.IsPending() ? position.OpenPrice : chartModel.CurrentPrice;
            if (modPosOperation != EmulatorLoader.TakeProfit)
            {
                if (modPosOperation == EmulatorLoader.Any)
                {
                    return (modPosPrice > referencePrice && position.ExecutionRule.IsBuy()) || (modPosPrice < referencePrice && position.ExecutionRule.IsSell());
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Draws positions and history only when Show is set. The drag preview below is drawn
        /// whether or not Show is set, because it depends only on modPos.
        /// </summary>
        public override void HideDrive(Rect area, Rect visibleArea, IChartDrawingSurface painter)
        {
            if (Show)
            {
                DrawPositions(area, painter);
                if (chartModel.HistoryPosition != null)
                {
                    // Unless ATS positions are shown, history entries with a messageToken value
                    // are left out.
                    var historyPositions = ShowAtsPositions ? chartModel.HistoryPosition : chartModel.HistoryPosition.Where(position => !position.messageToken.HasValue).ToList();
                    if (historyPositions != null)
                    {
                        if (historyPositions.Count() > 0)
                        {
                            positionPainter.PublishProject(area, visibleArea, painter, historyPositions, viewModel, positionTracker.SelectedPosId, false);
                        }
                    }
                }
            }
            if (modPos != null)
            {
                string label;
                double shift = 0;
                // The open-price preview line is drawn only for the two pending drag modes.
                if (modPosOperation == EmulatorLoader.PendingOrder || modPosOperation == EmulatorLoader.PendingTripleMode)
                {
                    if (modPosOperation == EmulatorLoader.PendingTripleMode)
                    {
                        // In triple mode the stop loss and take profit previews move with the open
                        // price. Example: open 1.2000, drag to 1.2020 gives a shift of 0.0020, so
                        // a stop loss at 1.1950 is drawn at 1.1970.
                        shift = modPosPrice - modPos.OpenPrice;
                    }
                    label = string.Format(CultureInfo.CurrentCulture, "{0} {1} @ {2}", modPos.Kind, modPos.Volume, modPos.Id);
                    painter.SetDrawingTools(viewModel.Style.TradePositionLineStyleHl, false);
                    painter.DrawHorizontalLine(modPosPrice, double.NegativeInfinity, double.PositiveInfinity);
                    painter.DrawTextAt(new PointSegment(double.NegativeInfinity, modPosPrice, 4, -14), label, true);
                }
                // In triple mode both the stop loss and take profit previews are drawn. Otherwise
                // at most one of them is drawn, chosen by the drag direction.
                if (IsStopLossMove(modPos) || modPosOperation == EmulatorLoader.PendingTripleMode)
                {
                    label = "Stop Loss";
                    var stopLossPrice = modPosOperation == EmulatorLoader.PendingTripleMode ? modPos.StopLoss + shift : modPosPrice;
                    if (chartModel.Instrument != null)
                    {
                        label = AppendDistance(label);
                    }
                    painter.SetDrawingTools(viewModel.Style.TradeStopLossLineStyleHl, false);
                    painter.DrawHorizontalLine(stopLossPrice, double.NegativeInfinity, double.PositiveInfinity);
                    painter.DrawTextAt(new PointSegment(double.NegativeInfinity, stopLossPrice, 4, -14), label, true);
                }
                if (IsTakeProfitMove(modPos) || modPosOperation == EmulatorLoader.PendingTripleMode)
                {
                    label = "Take Profit";
                    var takeProfitPrice = modPosOperation == EmulatorLoader.PendingTripleMode ? modPos.TakeProfit + shift : modPosPrice;
                    if (chartModel.Instrument != null)
                    {
                        label = AppendDistance(label);
                    }
                    painter.SetDrawingTools(viewModel.Style.TradeTakeProfitLineStyleHl, false);
                    painter.DrawHorizontalLine(takeProfitPrice, double.NegativeInfinity, double.PositiveInfinity);
                    painter.DrawTextAt(new PointSegment(double.NegativeInfinity, takeProfitPrice, 4, -14), label, true);
                }
            }
        }

        /// <summary>
        /// Appends the move distance in price steps, and the target price, to a preview label. A
        /// buy or sell is measured from the current price; a pending order is measured from its
        /// open price. Example: a buy at current price 1.1000 dragged to 1.1050 with PriceScale 4
        /// gives 0.005 × 10^4 = 50, so the label reads "Stop Loss", then "50 / 1.1050" on the next
        /// line. Any other ExecutionRule keeps a distance of 0. The caller must make sure
        /// Instrument is not null.
        /// </summary>
        private string AppendDistance(string label)
        {
            var distance = 0d;
            switch (modPos.ExecutionRule)
            {
                case ExecutionRule.Buy:
                    distance = modPosPrice - chartModel.CurrentPrice;
                    break;
                case ExecutionRule.Sell:
                    distance = chartModel.CurrentPrice - modPosPrice;
                    break;
                case ExecutionRule.BuyStop:
                case ExecutionRule.BuyLimit:
                case ExecutionRule.SellStop:
                case ExecutionRule.SellLimit:
                    distance = modPosPrice - modPos.OpenPrice;
                    break;
            }
            return string.Format(CultureInfo.CurrentCulture, "{0}\n {1} / {2}", label, Math.Abs(distance * Math.Pow(10, chartModel.Instrument.PriceScale)).ToString("0", CultureInfo.CurrentCulture), modPosPrice.ToString(chartModel.Instrument.PriceFormat, CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// Runs on each pointer update and returns true only while a drag is active. When the chart
        /// has an empty SectionId it returns false and records no pointer state.
        /// </summary>
        public override bool ConnectTemplate(PathProvider chart, ChartMouseEvent mouse)
        {
            if (chart.SectionId == Guid.Empty)
            {
                return false;
            }
            isMouseDown = mouse.ConnectBookmark == EventMouseButton.Left;
            lastMousePoint = mouse.ShowResource;
            lastChart = chart;
            // With no button pressed, any drag clip left over is released, so the cursor is not
            // kept confined.
            if (mouse.ConnectBookmark == EventMouseButton.None && isCursorClipped)
            {
                Cursor.Clip = originalCursorClip;
                isCursorClipped = false;
            }
            if (modPos != null)
            {
                // A pending drag needs Ctrl or Alt held the whole time. If the left button is down
                // without either key, the drag is dropped here before the price update below.
                if (modPosOperation == EmulatorLoader.PendingOrder || modPosOperation == EmulatorLoader.PendingTripleMode)
                {
                    if (isMouseDown)
                    {
                        if (!this.IsCtrlPressed)
                        {
                            if (!this.IsAltPressed)
                            {
                                modPos = null;
                                chartModel.IncreaseStream();
                            }
                        }
                    }
                }
            }
            // During a drag the pointer Y value becomes the candidate price, and the cursor is
            // confined to the chart body so it cannot leave the chart mid-drag.
            if (modPos != null && isMouseDown)
            {
                modPosPrice = mouse.ShowResource.Y;
                isCursorClipped = true;
                Cursor.Clip = this.GetCursorClipRectangle(chart);
                this.TestToolbox(EventArgs.Empty);
                return true;
            }
            // Hover detection runs only when positions are shown and exist, and no button is down.
            // It scans the open, stop loss and take profit prices of each position and keeps the
            // id of the closest line. A stop loss or take profit of 0 is skipped.
            if (Show && chartModel.generatorToken != null && chartModel.generatorToken.Length > 0 && !isMouseDown)
            {
                hoverPrice = mouse.ShowResource.Y;
                int nearestId = 0;
                double nearestDistance = double.MaxValue;
                if (chart.SectionId != Guid.Empty)
                {
                    foreach (var position in chartModel.generatorToken)
                    {
                        if (position != null)
                        {
                            double openDistance = Math.Abs(position.OpenPrice - hoverPrice);
                            if (openDistance < nearestDistance)
                            {
                                nearestId = position.Id;
                                nearestDistance = openDistance;
                            }
                            if (Math.Abs(position.StopLoss - 0) > double.Epsilon)
                            {
                                double stopLossDistance = Math.Abs(position.StopLoss - hoverPrice);
                                if (stopLossDistance < nearestDistance)
                                {
                                    nearestId = position.Id;
                                    nearestDistance = stopLossDistance;
                                }
                            }
                            if (Math.Abs(position.TakeProfit - 0) > double.Epsilon)
                            {
                                double takeProfitDistance = Math.Abs(position.TakeProfit - hoverPrice);
                                if (takeProfitDistance < nearestDistance)
                                {
                                    nearestId = position.Id;
                                    nearestDistance = takeProfitDistance;
                                }
                            }
                        }
                    }
                }
                // The nearest price gap is scaled by chart.ListComponent and compared with 5.
                // Example: a gap of 0.0004 with a factor of 10000 gives 4, which keeps the
                // candidate. Anything above 5 clears both hover ids and stops the timer.
                if (Math.Abs(nearestDistance * chart.ListComponent) > 5)
                {
                    nearestId = 0;
                    candidatePositionId = 0;
                    hoveredPositionId = 0;
                    chartModel.IncreaseStream();
                    hoverTimer.Stop();
                    this.TestToolbox(EventArgs.Empty);
                }
                // A new candidate restarts the timer, so OnHoverTimerTick promotes it once the 150
                // ms interval passes.
                if (candidatePositionId != nearestId || hoverTimer.Enabled)
                {
                    candidatePositionId = nearestId;
                    hoverTimer.Start();
                }
                hoverTimer.Start();
            }
            // When the position list is empty, an outstanding drag is dropped because its position
            // no longer appears in the list.
            if (Show && chartModel.generatorToken != null && chartModel.generatorToken.Length == 0 && modPos != null)
            {
                modPos = null;
                chartModel.IncreaseStream();
            }
            return false;
        }

        /// <summary>
        /// Starts a drag only with the left button and only after the timer has set a hovered
        /// position. Any earlier drag state is cleared first.
        /// </summary>
        public override bool PrintDevice(PathProvider chart, ChartMouseEvent mouse)
        {
            modPos = null;
            if (chartModel.generatorToken != null && hoveredPositionId > 0)
            {
                if (mouse.ConnectBookmark == EventMouseButton.Left)
                {
                    // Announces that position lines are now movable before searching for the line
                    // under the pointer.
                    chartModel.EventManager.SearchStream(new PositionLinesMovableChangedEvent(true));
                    foreach (var position in chartModel.generatorToken)
                    {
                        modPosPrice = mouse.ShowResource.Y;
                        // Lines are tested in the order take profit, stop loss, then open price,
                        // and the first position in the list that matches wins. A line counts as
                        // hit when its price gap times chart.ListComponent is under 5.
                        if (Math.Abs((position.TakeProfit - mouse.ShowResource.Y) * chart.ListComponent) < 5)
                        {
                            modPos = position;
                            modPosOperation = EmulatorLoader.TakeProfit;
                            return true;
                        }
                        else if (Math.Abs((position.StopLoss - mouse.ShowResource.Y) * chart.ListComponent) < 5)
                        {
                            modPos = position;
                            modPosOperation = EmulatorLoader.StopLoss;
                            return true;
                        }
                        else if (Math.Abs((position.OpenPrice - mouse.ShowResource.Y) * chart.ListComponent) < 5)
                        {
                            modPos = position;
                            modPosOperation = EmulatorLoader.Any;
                            // Ctrl selects PendingOrder, and so does Ctrl together with Alt. Alt
                            // alone selects PendingTripleMode.
                            if (IsCtrlPressed || IsAltPressed)
                            {
                                modPosOperation = IsCtrlPressed ? EmulatorLoader.PendingOrder : EmulatorLoader.PendingTripleMode;
                            }
                            return true;
                        }
                    }
                }
            }
            return base.PrintDevice(chart, mouse);
        }

        private bool IsCtrlPressed
        {
            get
            {
                return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            }
        }

        private bool IsAltPressed
        {
            get
            {
                return Keyboard.IsKeyDown(Key.LeftAlt) || Keyboard.IsKeyDown(Key.RightAlt);
            }
        }

        /// <summary>
        /// Ends a drag. It restores the cursor clip first, then clears modPos before calling
        /// TestToolbox, so the preview is no longer drawn. The drag mode and the final price decide
        /// which move event is published.
        /// </summary>
        public override bool ConnectAddin(PathProvider chart, ChartMouseEvent mouse)
        {
            if (isCursorClipped)
            {
                Cursor.Clip = originalCursorClip;
                isCursorClipped = false;
            }
            if (modPos != null)
            {
                var position = modPos;
                modPos = null;
                this.TestToolbox(EventArgs.Empty);
                // Stop loss and take profit moves return true. A pending move falls through to the
                // base handler after publishing its event.
                if (IsStopLossMove(position))
                {
                    MoveStopLoss(position, modPosPrice);
                    return true;
                }
                else if (IsTakeProfitMove(position))
                {
                    MoveTakeProfit(position, modPosPrice);
                    return true;
                }
                else
                {
                    double shift = 0;
                    if (modPosOperation == EmulatorLoader.PendingTripleMode)
                    {
                        // In triple mode the open price shift is sent along, so the stop loss and
                        // take profit move by the same amount.
                        shift = modPosPrice - position.OpenPrice;
                    }
                    MovePendingOrder(position, modPosPrice, shift);
                }
            }
            modPos = null;
            return base.ConnectAddin(chart, mouse);
        }

        private void MoveStopLoss(ChartPositionInfo position, double price)
        {
            // The fourth argument, true here and false for take profit, tells the event which
            // protective level moved; the shift is 0.
            chartModel.EventManager.SearchStream(new PositionLineMovedEvent(position.PositionId, price, 0, true, false));
            chartModel.IncreaseStream();
        }

        private void MoveTakeProfit(ChartPositionInfo position, double price)
        {
            chartModel.EventManager.SearchStream(new PositionLineMovedEvent(position.PositionId, price, 0, false, false));
            chartModel.IncreaseStream();
        }

        private void MovePendingOrder(ChartPositionInfo position, double price, double shift)
        {
            // A null level flag marks an open-price move. Unlike the other two moves, no
            // IncreaseStream call follows.
            chartModel.EventManager.SearchStream(new PositionLineMovedEvent(position.PositionId, price, shift, null, false));
        }

        /// <summary>
        /// Screen rectangle for the cursor clip. It throws when the chart is neither kind handled
        /// by ResolveChartController.
        /// </summary>
        public Rectangle GetCursorClipRectangle(PathProvider chart)
        {
            var chartControl = PositionsRenderer.ResolveChartController(chart);
            if (chartControl != null)
            {
                var hostedChart = chart as ChartRenderBlock;
                var bodyRectangle = hostedChart == null ? ((ChartRenderControl)chartControl.Control.ChartControl).BodyRectangle : hostedChart.BlockBounds;
                return GetCursorClipRectangle(chartControl.Control.ChartControl, bodyRectangle);
            }
            throw new InvalidOperationException("Chart is null");
        }

        /// <summary>
        /// Shrinks the bounds by 10 on each side and converts the top-left corner to screen
        /// coordinates; the size is kept. Example: (0,0,400,300) becomes a 380×280 rectangle at the
        /// screen position of client point (10,10). The bounds argument is a struct copy, so the
        /// caller's rectangle is not changed.
        /// </summary>
        public static Rectangle GetCursorClipRectangle(Control control, Rectangle bounds)
        {
            bounds.Inflate(-10, -10);
            var location = new Point();
            location.Offset(bounds.X, bounds.Y);
            var screenX = control.PointToScreen(location);
            bounds.X = screenX.X;
            var screenY = control.PointToScreen(location);
            bounds.Y = screenY.Y;
            return bounds;
        }

        /// <summary>
        /// A BitmapEventArgs chart is returned as is. A ChartRenderBlock yields the Controller of
        /// its owning ChartRenderControl. Any other type, or null, throws
        /// InvalidOperationException.
        /// </summary>
        internal static BitmapEventArgs ResolveChartController(PathProvider chart)
        {
            if (chart != null)
            {
                var standaloneChart = chart as BitmapEventArgs;
                if (standaloneChart != null)
                {
                    return standaloneChart;
                }
                var hostedChart = chart as ChartRenderBlock;
                if (hostedChart != null)
                {
                    return ((ChartRenderControl)hostedChart.OwnerControl).Controller;
                }
                throw new InvalidOperationException("The _OperationInteractable object is neither Chart nor GarsaVikChart");
            }
            throw new InvalidOperationException("_OperationInteractable is null");
        }

        /// <summary>
        /// Draws the current positions. Unless ATS positions are shown, positions with a StrategyId
        /// value are left out. Nothing is drawn when no positions remain.
        /// </summary>
        private void DrawPositions(Rect area, IChartDrawingSurface painter)
        {
            var positions = ShowAtsPositions || chartModel.generatorToken == null ? chartModel.generatorToken : chartModel.generatorToken.Where(position => !position.StrategyId.HasValue).ToArray();
            if (positions == null)
            {
                return;
            }
            if (positions.Count() == 0)
            {
                return;
            }
            var hasStopLoss = false;
            var hasTakeProfit = false;
            // The highlighted position is the one being dragged or, if no drag is active, the
            // first position whose id matches hoveredPositionId.
            var selected = modPos;
            painter.SetDrawingTools(viewModel.Style.TradePositionLineStyle, false);
            painter.SetDrawingTools(painter.FgFillStyle, false);
            foreach (var position in positions)
            {
                if (selected == null)
                {
                    if (position.Id == hoveredPositionId)
                    {
                        selected = position;
                    }
                }
                // Only a kind, volume and id label is drawn at each open price; this pass draws no
                // line for it.
                painter.DrawTextAt(new PointSegment(area.Left, position.OpenPrice, 4, -14), string.Format(CultureInfo.CurrentCulture, "{0} {1} @ {2}", position.Kind, position.Volume, position.Id), true);
                // These flags skip the stop loss and take profit passes entirely when no position
                // has such a level.
                hasStopLoss |= position.StopLoss > 0;
                hasTakeProfit |= position.TakeProfit > 0;
            }
            if (hasStopLoss)
            {
                painter.SetDrawingTools(viewModel.Style.TradeStopLossLineStyle, false);
                foreach (var position in positions)
                {
                    if (position.StopLoss > 0)
                    {
                        // The highlighted position is skipped here and drawn afterwards with its
                        // own style.
                        if (selected == null || position.Id != selected.Id)
                        {
                            painter.DrawTextAt(new PointSegment(double.NegativeInfinity, position.StopLoss, 4, -14), "Stop Loss", true);
                            painter.DrawHorizontalLine(position.StopLoss, area.Left, area.Right);
                        }
                    }
                }
            }
            if (hasTakeProfit)
            {
                painter.SetDrawingTools(viewModel.Style.TradeTakeProfitLineStyle, false);
                foreach (var position in positions)
                {
                    if (position.TakeProfit > 0)
                    {
                        if (selected != null)
                        {
                            if (position.Id == selected.Id)
                            {
                                continue;
                            }
                        }
                        painter.DrawTextAt(new PointSegment(double.NegativeInfinity, position.TakeProfit, 4, -14), "Take Profit", true);
                        painter.DrawHorizontalLine(position.TakeProfit, area.Left, area.Right);
                    }
                }
            }
            if (selected != null)
            {
                // The shadow style marks the line being dragged: the drag mode targets it, or is
                // Any, and either a drag or a chartModel.VisualPosition exists. In every other
                // case the highlight style is used.
                var activePosition = modPos ?? chartModel.VisualPosition;
                if (selected.StopLoss > 0)
                {
                    if (activePosition != null)
                    {
                        if (modPosOperation == EmulatorLoader.StopLoss || modPosOperation == EmulatorLoader.Any)
                        {
                            painter.SetDrawingTools(viewModel.Style.TradeStopLossLineStyleShadow, false);
                        }
                        else
                        {
                            painter.SetDrawingTools(viewModel.Style.TradeStopLossLineStyleHl, false);
                        }
                    }
                    else
                    {
                        painter.SetDrawingTools(viewModel.Style.TradeStopLossLineStyleHl, false);
                    }
                    // Labels of the highlighted position also carry its id, such as "Stop
                    // Loss/42".
                    painter.DrawTextAt(new PointSegment(double.NegativeInfinity, selected.StopLoss, 4, -14), string.Format(CultureInfo.CurrentCulture, "{0}/{1}", "Stop Loss", selected.Id), true);
                    painter.DrawHorizontalLine(selected.StopLoss, area.Left, area.Right);
                }
                if (selected.TakeProfit > 0)
                {
                    if (activePosition != null)
                    {
                        if (modPosOperation == EmulatorLoader.TakeProfit || modPosOperation == EmulatorLoader.Any)
                        {
                            painter.SetDrawingTools(viewModel.Style.TradeTakeProfitLineStyleShadow, false);
                        }
                        else
                        {
                            painter.SetDrawingTools(viewModel.Style.TradeTakeProfitLineStyleHl, false);
                        }
                    }
                    else
                    {
                        painter.SetDrawingTools(viewModel.Style.TradeTakeProfitLineStyleHl, false);
                    }
                    painter.DrawTextAt(new PointSegment(double.NegativeInfinity, selected.TakeProfit, 4, -14), string.Format(CultureInfo.CurrentCulture, "{0}/{1}", "Take Profit", selected.Id), true);
                    painter.DrawHorizontalLine(selected.TakeProfit, area.Left, area.Right);
                }
            }
        }

        /// <summary>
        /// Promotes the hover candidate to the hovered position and refreshes the history marker
        /// state. For dealers the tick returns at once, so nothing is ever highlighted.
        /// </summary>
        private void OnHoverTimerTick(object sender, EventArgs e)
        {
            FunctionType hovered;
            Rect hitArea;
            if (userSession.Current != null)
            {
                if (userSession.Current.IsDealer)
                {
                    return;
                }
            }
            hoveredPositionId = candidatePositionId;
            if (hoveredPositionId > 0 && chartModel.HistoryPosition != null)
            {
                // Finds the history entry tied to the hovered position. FirstOrDefault returns
                // default when none matches, and the Equals check then skips the marker test.
                hovered = chartModel.HistoryPosition.FirstOrDefault(position => position.previousOutput == hoveredPositionId);
                if (!Equals(hovered, default(FunctionType)))
                {
                    // Square of side 2 × CircleSizeRealBounds centred on the marker. The last
                    // recorded pointer inside it calls IncreaseStream; outside it calls
                    // RegisterEmulator.
                    hitArea = new Rect(hovered.@lock.X - positionPainter.CircleSizeRealBounds, hovered.@lock.Y - positionPainter.CircleSizeRealBounds, positionPainter.CircleSizeRealBounds * 2, positionPainter.CircleSizeRealBounds * 2);
                    if (hitArea.Contains(lastMousePoint.X, lastMousePoint.Y))
                    {
                        chartModel.IncreaseStream();
                    }
                    else
                    {
                        chartModel.RegisterEmulator();
                    }
                }
            }
            if (Show && chartModel.HistoryPosition != null)
            {
                // Uses the chart and pointer point recorded by the last ConnectTemplate call.
                positionTracker.SortProcess(lastChart, chartModel.HistoryPosition, lastMousePoint);
            }
            this.TestToolbox(EventArgs.Empty);
        }

        /// <summary>
        /// Detaches the tick handler before disposing the timer, so no tick can reach this instance
        /// afterwards.
        /// </summary>
        public void Dispose()
        {
            hoverTimer.Tick -= OnHoverTimerTick;
            hoverTimer.Dispose();
        }
    }
}
