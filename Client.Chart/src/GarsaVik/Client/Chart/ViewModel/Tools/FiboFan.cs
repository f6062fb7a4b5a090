/*
 * Draws a Fibonacci fan: rays leave the first point and pass through marks on the vertical line at
 * the second point, set at each ratio in pis of the two points' vertical distance. Having no
 * constructor of its own, it is built through Fibo's parameterless constructor and keeps Fibo's
 * creation steps. Fibo.QuoteSymbol calls this ListView, so the base line is drawn here and not by
 * TrendLine. With a single point nothing is drawn.
 */
using GarsaVik.Client.Contracts;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Client.Contracts.Chart;
using Client.Contracts;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.Contracts.Chart.Styles;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	/// <summary>
	/// 斐波扇形线类
	/// </summary>
	public class FiboFan : Fibo
	{
        private readonly Point labelOffset;
        /// <summary>
        /// Fan ratios: 1 gives a ray level with Points[0], and ratios above 1 cross past that
        /// height.
        /// </summary>
        private readonly double[] pis = { 0.382, 0.5, 0.618, 0.809, 1, 1.382, 1.618, 2.618 };

        #region Overrides
        protected override void ListView(Rect client, Rect viewOnZip, IChartDrawingSurface viewOnZipMapper)
        {
            // 1 point at minimum before we can do any drawing
            if (PointsCount < 1) 
                return;
            
            viewOnZipMapper.SetDrawingTools(parentPropStore.Style, true);
            viewOnZipMapper.SetDrawingTools(viewOnZipMapper.FgFillStyle, true);
            
            // two lines at minimum before drawing of a trapezoid
            if (PointsCount > 1)
            {
                HideProject(client, viewOnZipMapper, Points[0], Points[1]);

                var distance = Points[1].Y - Points[0].Y;
                var keyValues = new double[pis.Length];

                for (var i = 0; i < keyValues.Length; i++)
                {
                    keyValues[i] = distance * pis[i];
                }
                viewOnZipMapper.SetDrawingTools(prop2.Style2, true);
                for (var i = 0; i < keyValues.Length; i++)
                {
                    Point p3, p4;

                    // p3 lies ratio*distance back from Points[1] toward Points[0]'s height, and p4
                    // extends the ray Points[0]→p3 by 500 times its own length; with Points[0]
                    // (0,0), Points[1] (10,100) and ratio 0.5, p3 is (10,50) and p4 is
                    // (5010,25050).
                    p3 = new Point(Points[1].X, Points[1].Y - keyValues[i]);
                    p4 = new Point(Points[1].X + (Points[1].X - Points[0].X) * (rayLengthFactor * 100),
                                              p3.Y + (p3.Y - Points[0].Y) * (rayLengthFactor * 100));
                    HideProject(client, viewOnZipMapper, Points[0], p4);

                    // Labels sit on p3 itself, since labelOffset keeps its default of (0,0).
                    viewOnZipMapper.DrawTextAt(new PointSegment(p3, labelOffset),
                                     string.Format("{0:0.##%}", pis[i]), IsAbsolutePositioning);
                }
            }
        }

        protected override Cursor JoinCommand()
        {
            Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.FiboFan);
            return Win32Cursor.Cursor;
        }

        #endregion


    }
}
