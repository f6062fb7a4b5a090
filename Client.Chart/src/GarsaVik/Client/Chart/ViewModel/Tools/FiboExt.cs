/*
 * Draws a three-point Fibonacci extension: the first two points set a vertical range, and the
 * third is the origin from which that range is stepped off at each key ratio. ConnectStore fixes a
 * point on each left click while the tool is being created. EditSymbol keeps the next unfixed
 * point under the pointer. ExitQueue can fix the second point from the same gesture as the first.
 * ListView, reached through Fibo.QuoteSymbol, draws the two legs and the labelled levels for
 * however many points are set.
 */
using System;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Model.Client.Chart;
using Client.Contracts;
using System.Windows.Media;
using System.Windows;
using GarsaVik.Model.Programming.Chart;
using System.Windows.Forms;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    public class FiboExt : Fibo
    {
        public FiboExt(ToolType vType) : base(vType)
        {
            IsGlue = true;
        }

        public FiboExt() : base(ToolType.FiboExtension) {IsGlue = true; }

        public FiboExt(IChartTool vTool):base(vTool) { IsGlue = true; }

        /// <summary>
        /// Set by EditSymbol once the pointer has moved during creation; ExitQueue then takes the
        /// event position as the second point instead of copying the first.
        /// </summary>
        protected bool hasData;

        /// <summary>
        /// A separate field from Fibo's private one; X of -90 pulls labels left of the level end,
        /// and Y is recomputed on each draw.
        /// </summary>
        private Point labelOffset = new Point(-90, 12);

        #region Overrides

        protected override Point MiddlePoint
        {
            get
            {
                return new Point((Points[0].X + Points[1].X) / 2, (Points[0].Y + Points[1].Y) / 2);
            }
        }

        protected override bool ConnectStore(PathProvider viewOnZip, ChartMouseEvent textureService)
        {
            if (Created == false)
            {
                if (textureService.ConnectBookmark == EventMouseButton.Left)
                {
                    // On the first click all three points are seeded with the click position, so
                    // ListView and EditSymbol never read points that were never set.
                    if (PointsCount == 0)
                    {
                        // Initial points[0] and points[1]
                        Points[0] = Points[1] = Points[2] = textureService.ShowResource;
                    }

                    // Each left click fixes the next point, and the third (PointsCount 3) finishes
                    // through QuotePage; any left click is consumed while the tool is being
                    // created.
                    Points[PointsCount++] = textureService.ShowResource;
                    if (PointsCount == 3)
                        QuotePage();
                    return true;
                }
            }
            return base.ConnectStore(viewOnZip, textureService);
        }

        protected override bool EditSymbol(PathProvider viewOnZip, ChartMouseEvent textureService)
        {
            if (PointsCount >= 1)
            {
                if (Created == false)
                {
                    hasData = true;
                    // The point after the last fixed one follows the pointer, so the preview leg
                    // and levels track it until a click fixes it.
                    Points[PointsCount] = textureService.ShowResource;
                    ReplaceMenu(new ToolStatusEventArgs(ToolStatus.AllOrNothing));
                    TestToolbox(EventArgs.Empty);
                    return true;
                }
            }
            return base.EditSymbol(viewOnZip, textureService);
        }

        protected override bool ExitQueue(PathProvider ittypeInternal, ChartMouseEvent textureService)
        {
            if (PointsCount == 3)
            {
                if (Created == false)
                {
                    QuotePage();
                    return true;
                }
            }

            if (PointsCount == 1)
            {
                if (Created == false)
                {
                    // Without movement Points[1] equals Points[0], so the increment is undone and
                    // a later click must supply the second point; after movement the event
                    // position becomes Points[1] and creation moves on to the third.
                    Points[PointsCount++] = hasData ? textureService.ShowResource : Points[0];
                    if (Points[0] == Points[1])
                    {
                        --PointsCount;
                        return true;
                    }

                    // Advances the index that CopyTextFile reports while the tool is still being
                    // created.
                    ++CurrentPointIndex;

                    ReplaceMenu(new ToolStatusEventArgs(ToolStatus.AllOrNothing));
                    TestToolbox(EventArgs.Empty);

                    return true;
                }
            }
            return base.ExitQueue(ittypeInternal, textureService);
        }

        protected override void ListView(Rect client, Rect viewOnZip, IChartDrawingSurface viewOnZipMapper)
        {
            // 1 point at minimum before we can do any drawing
            if (PointsCount < 1) 
                return;
            
            // Before the second point is fixed, Points[1] is the seeded or pointer-tracked
            // position, so this first leg still previews.
            viewOnZipMapper.SetDrawingTools(parentPropStore.Style, true);
            // two lines at minimum before drawing of a trapezoid
            HideProject(client, viewOnZipMapper, Points[0], Points[1]);

            // 2 points at minimum before we can draw triangles
            if (PointsCount < 2) 
                return;

            viewOnZipMapper.SetDrawingTools(prop2.Style2, true);
            HideProject(client, viewOnZipMapper, Points[1], Points[2]);
            viewOnZipMapper.SetDrawingTools(viewOnZipMapper.FgFillStyle, true);

            // Drawing a auxiliary line
            float dd = (float)Math.Abs((Points[1].X - Points[0].X) * 10);
            // Levels step the first leg's height from Points[2]: with Y values 100, 200 and 150,
            // ratio 0.618 sits at 211.8. Each level runs right from Points[0].X for ten times the
            // first leg's horizontal span, e.g. 200 for a span of 20.
            var point = new Point[KeyValues.Length];
            var diff = Points[1].Y - Points[0].Y;
            for (var i = 0; i < KeyValues.Length; i++)
            {
                point[i] = new Point(Points[0].X, Points[2].Y + diff * KeyValues[i]);
            }

            viewOnZipMapper.SetDrawingTools(prop2.Style2, true);
            // Uses the same -12 base as Fibo's Offset2, lowered further by the line width.
            labelOffset.Y = -12 - parentPropStore.Style.Width;
            for (var i = 0; i < point.Length; i++)
            {
                var temp = point[i];
                Point p4 = new Point(temp.X + dd, temp.Y);
                HideProject(client, viewOnZipMapper, temp, p4);

                // draw the key value
                var str = string.Format("{0}（{1:0.##%}）", temp.Y, KeyValues[i]);
                // Labels show the level's Y value and its percentage. When the level line passes
                // client.Right, the label is pinned to that edge, but only while the edge is still
                // right of one of the first two points; otherwise it is not drawn.
                if (p4.X > client.Right)
                {
                    if (client.Right > Points[0].X || client.Right > Points[1].X)
                    {
                        viewOnZipMapper.DrawTextAt(new PointSegment(new Point(client.Right, p4.Y), labelOffset), str, IsAbsolutePositioning);
                    }
                }
                else
                {
                    viewOnZipMapper.DrawTextAt(new PointSegment(p4, labelOffset), str, IsAbsolutePositioning);
                }
            }
        }

        protected override int CopyTextFile(PathProvider viewMenu, ChartMouseEvent textureService)
        {
            // Reports -1 by default and CurrentPointIndex during creation; a left-button event on
            // a selected tool returns SelectMenu's result instead, which takes precedence over
            // both.
            int status = -1;
            if (Created == false)
            {
                status = CurrentPointIndex;
            }

            if (Selected && textureService.ConnectBookmark == EventMouseButton.Left)
            {
                status = SelectMenu(viewMenu, textureService.ShowResource);
            }

            return status;

        }

        protected override Cursor JoinCommand()
        {
            Win32Cursor = new Win32Cursor(ColorScheme.Images.MarketAnalysis.ToolBar.FiboExt);
            return Win32Cursor.Cursor;
        }


        #endregion





    }
}
