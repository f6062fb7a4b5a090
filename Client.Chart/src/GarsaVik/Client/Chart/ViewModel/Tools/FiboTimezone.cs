/*
 * Draws a time-zone tool from two anchor points. It places vertical lines on the first anchor's
 * side at multiples of the horizontal distance between the anchors, taking the multipliers from a
 * fixed table, and labels each line with its multiplier. QuoteSymbol does all drawing through the
 * supplied surface and switches from the parent style to the extended Style2 before the level
 * lines. JoinCommand supplies the tool's cursor.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using GarsaVik.Client.Chart.ViewModel.Extensions;
using NormeRix.IChart.Interfaces;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Chart.ViewModel.LogicCore;
using IGraphicsContext = Client.Contracts.IChartDrawingSurface;
using IpProDragableObject = Client.Contracts.PointSegment;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// 斐波那契时区
    /// </summary>
    public class FiboTimezone : Fibo
    {
        /// <summary>
        /// Fixed second point for every label segment built in QuoteSymbol.
        /// </summary>
        private readonly Point selected = new Point(-1, -1);

        /// <summary>
        /// Multipliers for the level lines: 0, 1 and 2, then from 3 on each value is the sum of the
        /// two before it, up to 377. The zero entry puts a line on the first anchor itself.
        /// </summary>
        private readonly double[] dyards = new double?[] {
            0d, 1d, 2d, 3d, 5d, 8d, 13d, 21d, 34d, 55d, 89d, 144d, 233d, 377d
        }.Cast<double>().ToArray();

        /// <summary>
        /// 绘画图表
        /// </summary>
        protected override void QuoteSymbol(Rect seriesBounds, Rect axesBounds,
            IGraphicsContext g)
        {
            // With no points nothing is set or drawn. With one point only the drawing tools are
            // set, since the lines need both anchors.
            if (this.PointsCount < 1)
                return;
            g.SetDrawingTools(this.parentPropStore.Style, true);
            g.SetDrawingTools(g.FgFillStyle, true);

            double variableX;
            double[] newPointsX;
            int i;
            int j;
            if (this.PointsCount > 1)
            {
                HideProject(seriesBounds, g, this.Points[0], this.Points[1]);

                // Step between lines, rounded down. Anchors at X 100 and 120.7 give a step of 20,
                // so lines fall at 100, 120, 140, 160, 200 and on up to 100 + 20 × 377 = 7640.
                variableX = Math.Floor(this.Points[1].X - this.Points[0].X);
                // When the second anchor lies left of the first, the step is negative and
                // adding it moves the lines left of the first point; equal X gives a
                // zero step and all lines stack at one X.
                if (this.Points[0].X < this.Points[1].X)
                {
                    newPointsX = new double[this.dyards.Length];
                    for (i = 0; i < newPointsX.Length; i++)
                    {
                        newPointsX[i] = this.Points[0].X + variableX * this.dyards[i];
                    }
                }
                else
                {
                    newPointsX = new double[this.dyards.Length];
                    for (j = 0; j < newPointsX.Length; j++)
                    {
                        newPointsX[j] = this.Points[0].X + variableX * this.dyards[j];
                    }
                }

                // Outside absolute positioning, a tenth of axesBounds.X is trimmed from the top
                // and bottom of each line. With axesBounds.X = 50 the lines run from axesBounds.Y
                // + 5 to axesBounds.Bottom - 5. In absolute mode they span the full series height.
                double variableMaxX = this.IsAbsolutePositioning ? seriesBounds.X :
                    axesBounds.X / 10d;

                double variableMaxY = this.IsAbsolutePositioning ? seriesBounds.Bottom :
                    axesBounds.Bottom - variableMaxX;
                double variableMinY = this.IsAbsolutePositioning ? seriesBounds.Y :
                    axesBounds.Y + variableMaxX;

                g.SetDrawingTools(this.prop2.Style2, true);

                for (int k = 0; k < newPointsX.Length; k++)
                {
                    Point variableMax2 = default(Point);
                    Point variableMin2 = default(Point);
                    variableMax2.X = newPointsX[k];
                    variableMax2.Y = variableMaxY;
                    variableMin2.X = newPointsX[k];
                    variableMin2.Y = variableMinY;

                    this.HideProject(seriesBounds, g, variableMax2, variableMin2);
                    // The label is the multiplier itself, formatted with the invariant culture so
                    // it reads the same under any locale, and it is placed at the second anchor's
                    // Y.
                    string variableMinStr = this.dyards[k].ToString(CultureInfo.InvariantCulture);
                    g.DrawTextAt(
                        new IpProDragableObject(new Point(newPointsX[k], this.Points[1].Y), this.selected),
                        variableMinStr, this.IsAbsolutePositioning);
                }
            }
        }

        /// <summary>
        /// 获得光标
        /// </summary>
        protected override System.Windows.Forms.Cursor JoinCommand()
        {
            // The created cursor is kept in the Win32Cursor property before its Cursor is
            // returned.
            this.Win32Cursor = new GarsaVik.Client.LayoutControls.Tools.Win32Cursor(
                LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar.FiboTime);
            return Win32Cursor.Cursor;
        }
    }
}
