/*
 * Lays out and draws a balance chart on top of the shared renderer. The plot is inset 3 pixels,
 * with room kept below it for X labels, and a Y label column on the right narrows the plot. Grid
 * lines and tick marks are then spaced along both axes. The base Render calls
 * OnRealBoundsCalculated to pad flat or empty ranges, then DrawAxisY before DrawAxisX. That order
 * matters because DrawAxisY moves PixelBounds.Right, which DrawAxisX and the series clip then
 * read. Render adds the frame rectangles after the base pass, and tooltip calls go to the chart's
 * ToolTipService.
 */
using System;
using System.Windows;
using GarsaVik.Client.GFX.Tools;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.DirectWrite;
using Point = System.Windows.Point;

namespace GarsaVik.Client.GFX.Charts
{
    internal class BalanceChartRenderer : BaseChartRenderer<BalanceChart>, IToolTipService
    {
        /// <summary>
        /// Labels start AxisYOffsetLeft to the right of the plot's right edge, and the widest label
        /// ends AxisYOffsetRight short of the control's width.
        /// </summary>
        private const float AxisYOffsetLeft = 12;
        private const float AxisYOffsetRight = 5;
        private const float LabelMinSpacing = 50;
        public BalanceChartRenderer(BalanceChart balanceChart) : base(balanceChart)
        {
        }

        /// <summary>
        /// The plot starts 3 pixels in from the top and left, and 19 + 3 pixels come off the height
        /// to leave room for X tick marks and labels. DrawAxisY trims the right edge later.
        /// </summary>
        protected override SharpDX.RectangleF GetPixelBounds()
        {
            return new RectangleF(3.0f, 3.0f, Width, Height - 19f - 3f);
        }

        public override void Render()
        {
            base.Render();
            D2D.AntialiasMode = AntialiasMode.Aliased;
            D2D.StrokeWidth = StrokeWidth;
            // Edges are snapped to half pixels so aliased lines stay one pixel sharp, e.g. a width
            // of 200.7 becomes 200.5.
            var pBounds = new RectangleF(PixelBounds.Left, PixelBounds.Top,
                (float) (Math.Floor(PixelBounds.Width)) + 0.5f, (float) (Math.Floor(PixelBounds.Height)) + 0.5f);
            //Draw Containing Rectangle
            if (!JustResized)
            {
                // Skipped just after a resize, as the base pass does with axes and series. The
                // second rectangle outlines the whole control, inset half a pixel.
                D2D.DrawRectangle(pBounds, BorderBrush);
                D2D.DrawRectangle(new RectangleF(0.5f, 0.5f, Width - 0.5f, Height - 0.5f), BorderBrush);
            }
        }


        /// <summary>
        /// Runs after the series have widened the range but before explicit axis Min/Max replace
        /// it, so this padding only affects automatic bounds. Top holds the smallest Y and Bottom
        /// the largest.
        /// </summary>
        protected override void OnRealBoundsCalculated()
        {
            base.OnRealBoundsCalculated();
            // With no data, a unit range on both axes keeps the later divisions by width and
            // height finite.
            if (IsSeriesDataEmpty)
            {
                _realBounds.Top = 0;
                _realBounds.Bottom = 1;
                _realBounds.Left = 0;
                _realBounds.Right = 1;
            }
            // A flat Y range would have zero height, so it is widened: around 0 it becomes -1..1,
            // otherwise it grows by 5% each way. E.g. all values at 200 give 190..210, and all at
            // -40 give -42..-38.
            if (RealBounds.Top.Equals(RealBounds.Bottom))
            {
                if (Math.Abs(_realBounds.Top - 0.0) < double.Epsilon)
                {
                    _realBounds.Top = -1;
                    _realBounds.Bottom = 1;
                }
                else
                {
                    var offset = Math.Abs(0.05 * _realBounds.Top);
                    _realBounds.Top -= offset;
                    _realBounds.Bottom += offset;
                }
            }
        }

        public void ShowToolTip(object content, DataTemplate template)
        {
            Chart.ToolTipService.Content = content;
            Chart.ToolTipService.ContentTemplate = template;
            Chart.ToolTipService.Show(false);
        }

        public void HideToolTip()
        {
            Chart.ToolTipService.Hide();
        }

        /// <summary>
        /// Labels are measured first because the widest one decides where the plot's right edge
        /// goes. Lines and labels are then placed from the minimum at the bottom upward.
        /// </summary>
        protected override void DrawAxisY()
        {
            if (double.IsInfinity(PixelBounds.Height))
                return;
            RenderTarget.StrokeWidth = StrokeWidth;
            
            int cnt = 1;
            // The count grows by two while each gap stays above LabelMinSpacing, so it stays odd.
            // E.g. a 300 pixel area gives 3 (100 each), then 5 (60 each), and stops before 7
            // (about 43).
            while (PixelChartArea.Height / (cnt + 2) > LabelMinSpacing)
            {
                cnt += 2;
            }

            // At 150 pixels or less the count is still 1; using 2 (min and max) keeps the division
            // by cnt - 1 from being zero.
            if (cnt < 2) cnt = 2;

            TextLayout[] layouts = new TextLayout[cnt];
            var maxRight = 0f;
            // Label i shows Top + i * step, so the first label is the minimum and the last is the
            // maximum.
            var step = RealBounds.Height / (cnt - 1);
            for (int i = 0; i < cnt; i++)
            {
                layouts[i] = new TextLayout(DW, (RealBounds.Top + i * step).ToString(Chart.AxisY.LabelFormat),
                    TextFormat, Width, 0);
                maxRight = Math.Max(maxRight, layouts[i].Metrics.Width);
            }


            // Narrows the plot so the label column fits to its right. DrawAxisX and the series
            // clip read this edge later in the same pass.
            _pixelBounds.Right = (float)Math.Floor(Width - maxRight - AxisYOffsetLeft - AxisYOffsetRight);

            var pixLabelXOffset = (float)Math.Floor(Width - maxRight - AxisYOffsetRight) + 0.5f;
            var pixChartHeight = (PixelBounds.Height - PixelPadding.Top - PixelPadding.Bottom);
            // Converts the real step to pixels over the padded height, the same scale Ratio uses.
            var pixStep = (float)(step * (pixChartHeight / RealBounds.Height));

            var minorCount = IsSeriesDataEmpty ? 0 : 4;
            var pixStepSubdiv = pixStep / (minorCount + 1);

            for (var index = 0; index < cnt; index++)
            {
                var pixCenter = PixelBounds.Top + PixelPadding.Top + pixChartHeight - index * pixStep;
                if (index != cnt - 1)
                {
                    for (var j = 1; j < minorCount + 1; j++)
                    {
                        var pixMinorCenter = pixCenter - j * pixStepSubdiv;
                        var pixMinorLineCenter = (float)Math.Floor(pixMinorCenter) + 0.5f;
                        if (pixMinorLineCenter < PixelBounds.Top) break;
                        if (pixMinorLineCenter > PixelBounds.Top + PixelBounds.Height) break;
                        if (Chart.AxisY.GridLinesIsEnabled)
                            RenderTarget.DrawLine(new Vector2(PixelBounds.Left,
                                pixMinorLineCenter),
                                new Vector2(PixelBounds.Right, pixMinorLineCenter),
                                Chart.AxisX.GridLinesMinorBrush);
                        if (Chart.AxisY.MinorTickmarksIsEnabled)
                            RenderTarget.DrawLine(new Vector2(PixelBounds.Left + PixelBounds.Width + 1, pixMinorLineCenter),
                              new Vector2(PixelBounds.Left + PixelBounds.Width + 1 + Chart.AxisY.MinorTickmarksLength, pixMinorLineCenter),
                              BorderBrush);

                    }
                }
                // Minor positions come from the unrounded centre; only the major line and its
                // label snap to a half pixel.
                pixCenter = (float)Math.Floor(pixCenter) + 0.5f;

                if (Chart.AxisY.GridLinesIsEnabled)
                    RenderTarget.DrawLine(new Vector2(PixelBounds.Left,
                        pixCenter),
                        new Vector2(PixelBounds.Right, pixCenter),
                        Chart.AxisX.GridLinesMajorBrush);
                if (Chart.AxisY.MajorTickmarksIsEnabled)
                    RenderTarget.DrawLine(new Vector2(PixelBounds.Left + PixelBounds.Width + 1, pixCenter),
                      new Vector2(PixelBounds.Left + PixelBounds.Width + 1 + Chart.AxisY.MajorTickmarksLength, pixCenter),
                      BorderBrush);

                // The label is centred vertically on its line. Subtracting 0.5 from the vector
                // shifts both coordinates, so x lands on a whole pixel and y on a half one.
                RenderTarget.DrawTextLayout(
                    new Vector2(pixLabelXOffset, (float)Math.Floor(pixCenter - TextFormat.FontSize / 2)) - 0.5f,
                    layouts[index], AxisLabelBrush);
                layouts[index].Dispose();
            }
        }

        /// <summary>
        /// Major steps are whole real units, about a seventh of the range, and labels show Left
        /// plus multiples of that step.
        /// </summary>
        protected override void DrawAxisX()
        {
            if (double.IsInfinity(RealBounds.Width))
                return;
            RenderTarget.StrokeWidth = StrokeWidth;

            //Count Major parts
            var major = (int) (RealBounds.Width / 7);
            var minor = 0;
            // A range under 7 units gets one unit per major step and no minor lines.
            if (major == 0)
            {
                major = 1; //All points are in 1 Major part.
            }
            else
            {
                minor = major - 1;
                if (minor > 4)
                {
                    for (var i = 4; i >= 0; i--)
                    {
                        if ((minor - i)%(i + 1) == 0)
                        {
                            minor = i;
                            break;
                        }
                    }
                }
            }

            var index = 0;
            var pixelsPerReal = PixelBounds.Width/RealBounds.Width;
            var pixelMinorOffset = major*pixelsPerReal/(minor + 1);

            // With a positive ratio and major of at least 1, the offset grows each pass and the
            // loop below ends; otherwise nothing is drawn.
            if (double.IsInfinity(pixelsPerReal) || pixelsPerReal <= 0)
                return;
            while (true)
            {
                var lineLayout = new TextLayout(DW, (major * index + RealBounds.Left).ToString(Chart.AxisX.LabelFormat),
                    TextFormat,
                    Width, 0);

                // Once a major line would pass the right edge the loop ends, and that unused
                // layout is disposed.
                var pixRealOffset = (float) (index*major*pixelsPerReal);
                if (pixRealOffset > PixelBounds.Width)
                {
                    lineLayout.Dispose();
                    break;
                }

                //Minor
                if (minor != 0)
                    for (var i = 0; i < minor; i++)
                    {
                        var pixMinorOffset = pixRealOffset + (i + 1)*pixelMinorOffset;
                        var pixMinorCenter = (float) Math.Floor(pixMinorOffset + PixelBounds.Left) + 0.5f;
                        if (pixMinorCenter > PixelBounds.Left + PixelBounds.Width)
                            break;
                        if (Chart.AxisX.GridLinesIsEnabled)
                            RenderTarget.DrawLine(new Vector2(pixMinorCenter, PixelBounds.Top),
                                new Vector2(pixMinorCenter, PixelBounds.Top + PixelBounds.Height),
                                Chart.AxisX.GridLinesMinorBrush);
                        if (Chart.AxisX.MinorTickmarksIsEnabled)
                            RenderTarget.DrawLine(new Vector2(pixMinorCenter, PixelBounds.Top + PixelBounds.Height + 1),
                                new Vector2(pixMinorCenter,
                                    PixelBounds.Top + PixelBounds.Height + 1 + Chart.AxisX.MinorTickmarksLength),
                                BorderBrush);
                    }

                //Major
                var pixMajorCenter = (float) (Math.Floor(pixRealOffset + PixelBounds.Left)) + 0.5f;
                if (Chart.AxisX.GridLinesIsEnabled)
                    RenderTarget.DrawLine(new Vector2(pixMajorCenter, PixelBounds.Top),
                        new Vector2(pixMajorCenter, PixelBounds.Top + PixelBounds.Height),
                        Chart.AxisX.GridLinesMajorBrush);
                if (Chart.AxisX.MajorTickmarksIsEnabled)
                    RenderTarget.DrawLine(new Vector2(pixMajorCenter, PixelBounds.Top + PixelBounds.Height + 1),
                        new Vector2(pixMajorCenter,
                            PixelBounds.Top + PixelBounds.Height + 1 + Chart.AxisX.MajorTickmarksLength),
                        BorderBrush);

                var metricsWidth = lineLayout.DetermineMinWidth();

                // Centres the label under its line, then keeps it inside the control: left edges
                // under 1 go to 0, and labels reaching past Width - 1 are pulled back.
                var pixLabelXOffset = pixRealOffset + PixelBounds.Left - lineLayout.DetermineMinWidth()/2;
                if (pixLabelXOffset < 1f)
                    pixLabelXOffset = 0f;
                if (pixLabelXOffset + metricsWidth > Width - 1f)
                    pixLabelXOffset = Width - 1f - metricsWidth;
                pixLabelXOffset = (float) (Math.Floor(pixLabelXOffset)) + 0.5f;

                RenderTarget.DrawTextLayout(
                    new Vector2(pixLabelXOffset,
                        (float) (Math.Floor(PixelBounds.Top + PixelBounds.Height + Chart.AxisX.MajorTickmarksLength)) +
                        0.5f), lineLayout, AxisLabelBrush);

                lineLayout.Dispose();
                index++;
            }
        }
    }
}
