/*
 * Draws Fibonacci retracement levels as labelled horizontal lines over a two-point trend line. The
 * constructors fill the level arrays and create a FiboProperties object, prop2, which also becomes
 * parentPropStore, so the base line and the levels read one style source. Creation takes two
 * steps. A first ExitQueue with both points equal sets done, and a later left-button ConnectStore
 * calls QuotePage. Drawing enters at QuoteSymbol, which syncs the level pen width and then calls
 * the virtual ListView.
 */
using System;
using System.Linq;
using GarsaVik.Client.Contracts.Chart.Styles;
using System.Windows.Media;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Model.Programming.Chart;
using GarsaVik.Model.Programming.Indicators;
using GarsaVik.Client.Contracts;
using Client.Contracts;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Client.LayoutControls.Tools.Theme;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
	public partial class Fibo : TrendLine
	{
        // Vertical offset of the level labels
        protected const int Offset2 = -12;

        // Key value to be marked, such as 0.618 and 0.382
        protected double[] KeyValues;

        // Actual key values
        protected double[] ActualDisplayValues;
		/// <summary>
		/// Only Y is set, on each draw; X stays 0 so each label starts at the right end of its
		/// level line.
		/// </summary>
		private Point labelOffset;
		private bool done;
		private bool applyAdditionalLevels;

		public bool ApplyAdditionalLevels
        {
            get { return applyAdditionalLevels; }
            set { applyAdditionalLevels = value; }
        }

        /// <summary>
        /// Created in DisableOutline: Style2 is the dashed level pen and Style is the main line
        /// pen.
        /// </summary>
        protected FiboProperties prop2;

        public Fibo() : this(ToolType.Fibo) { }

        public Fibo(ToolType type) : base(type)
        {
            SetLevels();
            DisableOutline();
        }

        public Fibo(IChartTool tool) : base(tool)
        {
            SetLevels();
            DisableOutline();
            // prop2 only exists once DisableOutline has run, so this call has to come last.
            prop2.DisconnectPciture(tool.Properties);
        }

        /// <summary>
        /// The retracement levels, and with the additional levels applied the extension levels too.
        /// </summary>
        private void SetLevels()
        {
            KeyValues = new[] { 0d, 0.236, 0.382, 0.5, 0.618, 1d };
            ActualDisplayValues = new[] { 0d, 0.236, 0.382, 0.5, 0.618, 1d, 1.618, 2.618, 4.236 };
        }

		/// <summary>
		/// Replaces whatever parentPropStore the TrendLine constructor built with fresh defaults,
		/// so settings made there are dropped; the level color follows the current light or dark
		/// scheme.
		/// </summary>
		protected void DisableOutline()
		{
            bool isLight = ThemeManager.CurrentColorScheme == ThemeManager.ColorSchemeName.Light;// 0 Light,1 Dark
            prop2 = (new FiboProperties
			{
				Style2 = new LineStyle()
				{
                    Color = isLight? System.Windows.Media.Color.FromRgb(245, 245, 0) : System.Windows.Media.Color.FromRgb(0, 9, 150),
                    DashStyle = LineDashStyle.Dash
				},

				Style = new LineStyle()
				{
					Color = System.Windows.Media.Color.FromRgb(190, 0, 0),
					DashStyle = LineDashStyle.Dot
				}
			}
			);

			parentPropStore = prop2;
        }

        #region Overrides

        protected override Point MiddlePoint
        {
            get { return lineList; }
        }

        protected override bool ConnectStore(PathProvider viewOnZip, ChartMouseEvent textureService)
        {
            // After the first ExitQueue has been consumed (done) and two points exist, a
            // left-button event finishes the tool through QuotePage and is not passed on.
            if (PointsCount >= 2 && Created == false && done == true)
            {
                if (textureService.ConnectBookmark == EventMouseButton.Left)
                {
                    QuotePage();
                    return true;
                }
            }
            return base.ConnectStore(viewOnZip, textureService);
        }

        protected override bool ExitQueue(PathProvider ittypeInternal, ChartMouseEvent textureService)
        {
            if (PointsCount >= 2)
            {
                if (Created == false)
                {
                    // The first ExitQueue with coinciding points is swallowed and only sets done,
                    // so the base ExitQueue, and TrendLine's point snapshot, are skipped for that
                    // event.
                    if (Points[0] == Points[1] && done == false)
                    {
                        done = true;
                        return true;
                    }
                }
            }
            return base.ExitQueue(ittypeInternal, textureService);
        }

        protected override Cursor JoinCommand()
        {
            Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.Fibo);
            return Win32Cursor.Cursor;
        }

        protected virtual void ListView(Rect client, Rect viewOnZip, IChartDrawingSurface viewOnZipMapper)
        {
            base.QuoteSymbol(client, viewOnZip, viewOnZipMapper);

            // Levels start at the leftmost of the two points; if that lies at or past
            // client.Right, only the base line drawn above remains.
            var dd = Math.Min(Points[1].X, Points[0].X);
            if (!(dd < client.Right))
                return;

            // Draw the key line
            var diff = Points[1].Y - Points[0].Y;

            viewOnZipMapper.SetDrawingTools(viewOnZipMapper.FgFillStyle, true);
            viewOnZipMapper.SetDrawingTools(prop2.Style2, true);
            labelOffset.Y = Offset2 - parentPropStore.Style.Width;
            var values = prop2.AppliedAdditionalLevels ? ActualDisplayValues : KeyValues;
            foreach (var d in values)
            {
                Point p3, p4;
                // Level d sits at Points[1].Y - diff*d, so 0 lies on Points[1] and 1 on Points[0];
                // with Y values 100 and 200, 0.382 lands at 161.8.
                p3 = new Point(dd, Points[1].Y - diff * d);
                // Under absolute positioning the line runs to positive infinity; otherwise it
                // stops at the right edge of viewOnZip.
                p4 = new Point(IsAbsolutePositioning ? double.PositiveInfinity : (viewOnZip.Left + viewOnZip.Width), Points[1].Y - diff * d);
                viewOnZipMapper.DrawLineSegment(p3, p4, true);
                // The percent format scales the level itself, so 0.618 prints as "61.8%".
                viewOnZipMapper.DrawTextAt(new PointSegment(p4, labelOffset), string.Format("{0:0.##%}", d), IsAbsolutePositioning);
            }
        }

        protected override void QuoteSymbol(Rect client, Rect viewOnZip, IChartDrawingSurface viewOnZipMapper)
        {
            // Runs before every draw so a width change applies to the levels too; FiboExt and
            // FiboFan override ListView and keep this entry point.
            prop2.Style2.Width = parentPropStore.Style.Width;
            ListView(client, viewOnZip, viewOnZipMapper);
        }
        #endregion
    }
}
