/*
 * Runs the interactive triangle tool. The three ChartMouseEvent overrides (ConnectStore,
 * EditSymbol, ExitQueue) and the key override ViewEditor step a state machine driven by
 * baseCreated, Created, Selected and PointsCount: a first pass through them fixes the two base
 * corners, and a second pass places the third corner. Points holds the committed corners. The
 * inherited timerDisposed array is a working copy that AttachToolbar must accept before
 * ViewResolver passes it on to Points, and firstAnchor and secondAnchor pin the base while the
 * third corner moves. With left Shift the third corner comes from BatchBuildPath, or during
 * editing another corner is snapped. ShowPath, TestOutline and QuoteSymbol decide whether the
 * shape is shown, hit-test it and draw it.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Media;
using Client.Chart;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Chart;
using Cursor = System.Windows.Forms.Cursor;
using Point = System.Windows.Point;
using SystemColors = System.Drawing.SystemColors;

namespace GarsaVik.Client.Chart.ViewModel.Tools
{
    /// <summary>
    /// Represents the view model for global::GarsaVik.Client.Chart.ViewModel.Tools.Triangle.
    /// </summary>
    public class Triangle : Shape
    {
        /// <summary>
        /// firstAnchor and secondAnchor are rebuilt from Points[0] and Points[1] once the base
        /// passes DisposeAspect. In the second pass, EditSymbol copies them into
        /// timerDisposed[0..1] and ExitQueue copies them into Points[0..1], so only the third
        /// corner follows the event position.
        /// </summary>
        private Point firstAnchor;
        private Point secondAnchor;
        /// <summary>
        /// Stays (0, 0) between gestures because ExitQueue resets it. During a corner drag it takes
        /// the selected corner's prior position only when the SelectionResolver check against
        /// lineList passes.
        /// </summary>
        private Point dragStartPoint = new Point(0, 0);
        /// <summary>
        /// Set by ExitQueue when the base is accepted and cleared when the third corner is
        /// committed. It selects which EditSymbol branch runs and whether ViewEditor recomputes the
        /// apex.
        /// </summary>
        private bool baseCreated;

        /// <summary>
        /// Creates a new instance of the global::GarsaVik.Client.Chart.ViewModel.Tools.Triangle type.
        /// </summary>
        public Triangle()
            : base(ToolType.Triangle)
        {
            // Holds three working corners, matching the three corners that QuoteSymbol draws.
            timerDisposed = new Point[3];
        }

        /// <summary>
        /// Creates a new instance of the global::GarsaVik.Client.Chart.ViewModel.Tools.Triangle type with the specified tool.
        /// </summary>
        /// <param name="chartTool">The tool from which to create the new object.</param>
        public Triangle(global::GarsaVik.Model.Client.Chart.IChartTool chartTool)
            : base(chartTool)
        {
            // Sized from the copied tool's PointsCount. Code below reads and writes
            // timerDisposed[2], so it relies on at least three entries.
            timerDisposed = new Point[PointsCount];
        }

        /// <summary>
        /// Determines whether the specified point lies inside the triangle.
        /// </summary>
        /// <param name="eventData">The target for the action.</param>
        /// <param name="point">The point to test.</param>
        /// <returns>0 if the point lies inside the triangle; otherwise -1.</returns>
        protected override int TestOutline(global::Client.Contracts.PathProvider eventData, Point point)
        {
            // Reading PathManager and MemoryEditor as x and y, each term is the sign of point
            // against one edge. For example, with corners (0,0), (4,0), (0,4) and point (1,1): d =
            // (0-1)*0 - 4*(0-1) = 4, d2 = 3*4 - (-4)*(-1) = 8, d3 = (-1)*(-4) - 0 = 4.
            double d = (global::Client.Chart.PathManager.FreeDatabase(ref Points[0]) - global::Client.Chart.PathManager.FreeDatabase(ref point)) * (global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[1]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[0]))
                        - (global::Client.Chart.PathManager.FreeDatabase(ref Points[1]) - global::Client.Chart.PathManager.FreeDatabase(ref Points[0])) * (global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[0]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref point));
            double d2 = (global::Client.Chart.PathManager.FreeDatabase(ref Points[1]) - global::Client.Chart.PathManager.FreeDatabase(ref point)) * (global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[2]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[1]))
                        - (global::Client.Chart.PathManager.FreeDatabase(ref Points[2]) - global::Client.Chart.PathManager.FreeDatabase(ref Points[1])) * (global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[1]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref point));
            double d3 = (global::Client.Chart.PathManager.FreeDatabase(ref Points[2]) - global::Client.Chart.PathManager.FreeDatabase(ref point)) * (global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[0]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[2]))
                        - (global::Client.Chart.PathManager.FreeDatabase(ref Points[0]) - global::Client.Chart.PathManager.FreeDatabase(ref Points[2])) * (global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[2]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref point));

            // All three equal to or below zero, or all equal to or above zero, counts as a hit, so
            // a point on an edge gives a zero term and still returns 0. For point (5,5) with the
            // triangle above, d = 20 and d2 = -24 are mixed, so the result is -1.
            if (d <= 0 && d2 <= 0 && d3 <= 0 || d >= 0 && d2 >= 0 && d3 >= 0)
            {
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Shows the path after specific mouse event.
        /// </summary>
        /// <param name="eventData">The target for the action.</param>
        /// <param name="elem">The element of event data.</param>
        /// <returns>True when the event was handled; otherwise; False.</returns>
        protected override bool ConnectStore(global::Client.Contracts.PathProvider eventData, global::Client.Contracts.ChartMouseEvent elem)
        {
            bool result = base.ConnectStore(eventData, elem);

            // Runs only while exactly two corners exist. Each call here raises PointsCount, and
            // ExitQueue lowers it again after the base, so the next call returns to this branch.
            if (PointsCount == 2)
            {
                // With left Shift, the third corner is the apex already computed into
                // timerDisposed[2] by BatchBuildPath through EditSymbol or ViewEditor.
                if (global::Client.Chart.MenuItemType.FreeDatabase(Key.LeftShift))
                {
                    Points[PointsCount++] = timerDisposed[2];
                }
                else
                {
                    var position = elem.ShowResource;
                    // Writes the event position at index 2 and moves PointsCount to 3.
                    Points[PointsCount++] = new Point(global::Client.Chart.PathManager.FreeDatabase(ref position), global::Client.Chart.MemoryEditor.FreeDatabase(ref position));
                    // A further entry is added only when Points is longer than three. It takes the
                    // event's x and the y of Points[1].
                    if (PointsCount < Points.Length)
                    {
                        position = elem.ShowResource;
                        Points[PointsCount++] = new Point(global::Client.Chart.PathManager.FreeDatabase(ref position), global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[1]));
                    }
                }

                // Both branches pass Points and timerDisposed to ViewResolver, so later moves
                // start from the new corner set. This branch reports the event as handled whatever
                // the base call returned.
                global::Client.Chart.ViewResolver.FreeDatabase(Points, timerDisposed, 0);
                return true;
            }

            global::Client.Chart.ViewResolver.FreeDatabase(Points, timerDisposed, 0);
            return result;
        }

        /// <summary>
        /// Builds the symbol after the specified mouse event argument.
        /// </summary>
        /// <param name="eventData">The mouse event data to use.</param>
        /// <param name="elem">The current mouse position.</param>
        /// <returns>True when the event was handled; otherwise; False.</returns>
        protected override bool EditSymbol(global::Client.Contracts.PathProvider eventData, global::Client.Contracts.ChartMouseEvent elem)
        {
            // The base handler runs only while the base is being drawn and the last validation
            // passed. Once baseCreated is set, the stored lastLog is returned unchanged.
            bool result = lastLog && !baseCreated ? base.EditSymbol(eventData, elem) : lastLog;
            if (PointsCount >= 2 && !Created)
            {
                if (!baseCreated)
                {
                    // If AttachToolbar rejects Points and the base has not yet proven large
                    // enough, the live corner in Points[2] becomes the base end. fontEnabled
                    // latches when DisposeAspect passes, and that needs lockCache, which ExitQueue
                    // fills when it is null.
                    if (!AttachToolbar(eventData, Points, true) && !fontEnabled)
                    {
                        Points[1] = Points[2];
                        fontEnabled = DisposeAspect(Points[0], Points[1]);
                    }
                    else
                    {
                        // In the accepted case, the working copy is refreshed, and its live corner
                        // is moved to the base end with slot 2 cleared to a default Point. This
                        // leaves only two meaningful corners until the apex phase.
                        global::Client.Chart.ViewResolver.FreeDatabase(Points, timerDisposed, 0);
                        timerDisposed[1] = timerDisposed[2];
                        timerDisposed[2] = new Point();
                        Points[1] = Points[2];
                        // The anchors are recorded only for a base wider and taller than 5 device
                        // units. A smaller base returns false and skips the Created notification.
                        if (DisposeAspect(Points[0], Points[1]))
                        {
                            global::Client.Chart.ViewResolver.FreeDatabase(timerDisposed, Points, 0);
                            firstAnchor = new Point(global::Client.Chart.PathManager.FreeDatabase(ref Points[0]), global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[0]));
                            secondAnchor = new Point(global::Client.Chart.PathManager.FreeDatabase(ref Points[1]), global::Client.Chart.MemoryEditor.FreeDatabase(ref Points[1]));
                        }
                        else return false;
                    }
                }
                else
                {
                    // With left Shift, the apex comes from BatchBuildPath instead of following the
                    // raw event position.
                    if (global::Client.Chart.MenuItemType.FreeDatabase(Key.LeftShift))
                    {
                        timerDisposed[2] = BatchBuildPath(eventData, elem.ShowResource);
                    }
                    else timerDisposed[2] = elem.ShowResource;

                    // The anchors overwrite the first two working corners, so moves in this phase
                    // cannot shift the base.
                    timerDisposed[0] = firstAnchor;
                    timerDisposed[1] = secondAnchor;
                    lastLog = AttachToolbar(eventData, timerDisposed, true);
                    // Points is updated only when AttachToolbar accepts the corners and
                    // UpdateTextFile accepts the section. Otherwise the validation result is
                    // returned and no status is raised.
                    if (lastLog && UpdateTextFile(eventData.SectionId))
                    {
                        global::Client.Chart.ViewResolver.FreeDatabase(timerDisposed, Points, 0);
                    }
                    else return lastLog;
                }

                // This status is raised while Created is still false and PointsCount is at least
                // two, that is, for the base and again for the apex.
                ReplaceMenu(new global::Client.Contracts.ToolStatusEventArgs(GarsaVik.Client.Contracts.Chart.ToolStatus.Created));
                TestToolbox(EventArgs.Empty);
                return true;
            }

            // Corner editing requires a finished, selected triangle, a selected corner index that
            // is not negative, and the left button.
            if (PointsCount >= 2 && Created && Selected)
            {
                if (SelectedPoint >= 0)
                {
                    if (elem.ConnectBookmark == GarsaVik.Client.Contracts.Chart.EventMouseButton.Left)
                    {
                        // The pre-drag position is captured only when the SelectionResolver check
                        // on dragStartPoint and lineList passes. Since ExitQueue resets the field,
                        // this normally happens once per drag.
                        if (global::Client.Chart.SelectionResolver.FreeDatabase(dragStartPoint, lineList))
                        {
                            dragStartPoint = timerDisposed[SelectedPoint];
                        }
                        // The selected working corner follows the event position. The switch below
                        // writes the same value for indexes 0 to 2.
                        timerDisposed[SelectedPoint] = elem.ShowResource;
                        switch (SelectedPoint)
                        {
                            case 0:
                                timerDisposed[0] = elem.ShowResource;
                                break;
                            case 1:
                                timerDisposed[1] = elem.ShowResource;
                                break;
                            case 2:
                                timerDisposed[2] = elem.ShowResource;
                                break;
                        }

                        if (global::Client.Chart.MenuItemType.FreeDatabase(Key.LeftShift))
                        {
                            // opposite is corner 1 when corner 0 is dragged and corner 0
                            // otherwise. snaped is 2 for corner 0, and PointsCount minus the index
                            // for the others, so with three corners dragging 1 snaps 2 and
                            // dragging 2 snaps 1.
                            int opposite = SelectedPoint != 0 ? 0 : 1;
                            //Snap other point.
                            int snaped = this.SelectedPoint == 0 ? 2 : this.PointsCount - this.SelectedPoint;
                            var first = ReduceDisk(eventData, timerDisposed[opposite], true);
                            var second = ReduceDisk(eventData, elem.ShowResource, true);
                            // With a = AddinLayout.FreeDatabase(200) and b =
                            // DirectoryLoader.FreeDatabase(200), the new point is first + (dx*a -
                            // dy*b, dx*b + dy*a), where dx and dy run from first to second. For
                            // example, first (0,0) and second (10,0) give (10a, 10b). It is
                            // computed on ReduceDisk results and passed back through EditAspect.
                            var x = global::Client.Chart.PathManager.FreeDatabase(ref first) + (global::Client.Chart.PathManager.FreeDatabase(ref second) - global::Client.Chart.PathManager.FreeDatabase(ref first)) * global::Client.Chart.AddinLayout.FreeDatabase(200) - (global::Client.Chart.MemoryEditor.FreeDatabase(ref second) - global::Client.Chart.MemoryEditor.FreeDatabase(ref first)) * global::Client.Chart.DirectoryLoader.FreeDatabase(200);
                            var y = global::Client.Chart.MemoryEditor.FreeDatabase(ref first) + (global::Client.Chart.PathManager.FreeDatabase(ref second) - global::Client.Chart.PathManager.FreeDatabase(ref first)) * global::Client.Chart.DirectoryLoader.FreeDatabase(200) + (global::Client.Chart.MemoryEditor.FreeDatabase(ref second) - global::Client.Chart.MemoryEditor.FreeDatabase(ref first)) * global::Client.Chart.AddinLayout.FreeDatabase(200);
                            timerDisposed[snaped] = EditAspect(eventData, new Point(x, y), true);
                        }

                        // A rejected drag leaves Points unchanged while timerDisposed keeps the
                        // moved corner. The result is stored in lastLog, which later gates the
                        // base calls in EditSymbol and ExitQueue.
                        lastLog = AttachToolbar(eventData, timerDisposed, true);
                        if (lastLog)
                        {
                            global::Client.Chart.ViewResolver.FreeDatabase(timerDisposed, Points, 0);
                            TestToolbox(EventArgs.Empty);
                        }

                        return lastLog;
                    }
                }
            }

            return result;
        }

        private Point BatchBuildPath(global::Client.Contracts.PathProvider eventData, Point first)
        {
            // Computes the Shift apex from the two base corners in timerDisposed, which EditSymbol
            // sets from the anchors before this call.
            var pA = ReduceDisk(eventData, timerDisposed[0], true);
            var pB = ReduceDisk(eventData, timerDisposed[1], true);
            // Picks the axis on which the base spreads more, so the ordering below uses the axis
            // with the larger difference. A tie counts as the second axis.
            bool abScreenDx = global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.PathManager.FreeDatabase(ref pA) - global::Client.Chart.PathManager.FreeDatabase(ref pB)) > global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.MemoryEditor.FreeDatabase(ref pA) - global::Client.Chart.MemoryEditor.FreeDatabase(ref pB));
            Point p1;
            Point p2;
            // The corners are ordered so the one smaller on the chosen axis becomes pA. The result
            // therefore does not depend on which end of the base was placed first.
            if (abScreenDx)
            {
                p1 = global::Client.Chart.PathManager.FreeDatabase(ref pA) < global::Client.Chart.PathManager.FreeDatabase(ref pB) ? pA : pB;
                p2 = global::Client.Chart.PathManager.FreeDatabase(ref pA) > global::Client.Chart.PathManager.FreeDatabase(ref pB) ? pA : pB;
            }
            else
            {
                p1 = global::Client.Chart.MemoryEditor.FreeDatabase(ref pA) < global::Client.Chart.MemoryEditor.FreeDatabase(ref pB) ? pA : pB;
                p2 = global::Client.Chart.MemoryEditor.FreeDatabase(ref pA) > global::Client.Chart.MemoryEditor.FreeDatabase(ref pB) ? pA : pB;
            }
            pA = p1;
            pB = p2;
            var pC = ReduceDisk(eventData, first, true);
            Point invP1 = default(Point);
            // invP1 receives the averaged coordinates of the two base corners. The apex is offset
            // from this point.
            global::Client.Chart.TreeNodeResolver.FreeDatabase(ref invP1, (global::Client.Chart.PathManager.FreeDatabase(ref pB) + global::Client.Chart.PathManager.FreeDatabase(ref pA)) / 2,
                (global::Client.Chart.MemoryEditor.FreeDatabase(ref pB) + global::Client.Chart.MemoryEditor.FreeDatabase(ref pA)) / 2);

            Vector v1 = global::Client.Chart.StreamEventArgs.FreeDatabase(pB, pA);
            double a1 = global::Client.Chart.MenuItemConverter.FreeDatabase(global::Client.Chart.DeploymentSettings.FreeDatabase(global::Client.Chart.ImageProvider.FreeDatabase(ref v1), 2) + global::Client.Chart.DeploymentSettings.FreeDatabase(global::Client.Chart.DirectorySet.FreeDatabase(ref v1), 2));

            Vector v0 = global::Client.Chart.StreamEventArgs.FreeDatabase(invP1, pA);
            double ptsDx = global::Client.Chart.FunctionLoader.FreeDatabase(global::Client.Chart.PathManager.FreeDatabase(ref pA), global::Client.Chart.PathManager.FreeDatabase(ref pB));
            double ptsDy = global::Client.Chart.FunctionLoader.FreeDatabase(global::Client.Chart.MemoryEditor.FreeDatabase(ref pA), global::Client.Chart.MemoryEditor.FreeDatabase(ref pB));
            // v0, formed from invP1 and pA, is reversed (scaled by -1) depending on where the
            // event point lies against FunctionLoader's value for the base coordinates. This puts
            // the apex on the event's side of the base.
            if ((abScreenDx && global::Client.Chart.MemoryEditor.FreeDatabase(ref pC) > ptsDy) || (!abScreenDx && global::Client.Chart.PathManager.FreeDatabase(ref pC) < ptsDx))
            {
                v0 = global::Client.Chart.DeviceAttribute.FreeDatabase(v0, -1);
            }

            //normalize length
            double a0 = global::Client.Chart.MenuItemConverter.FreeDatabase(global::Client.Chart.DeploymentSettings.FreeDatabase(global::Client.Chart.ImageProvider.FreeDatabase(ref v0), 2) + global::Client.Chart.DeploymentSettings.FreeDatabase(global::Client.Chart.DirectorySet.FreeDatabase(ref v0), 2));
            v0 = global::Client.Chart.StubDesigner.FreeDatabase(v0, a0);
            // a2 is derived from a1, computed from v1 between the ordered base ends, and a0,
            // computed from v0, through the same DeploymentSettings and MenuItemConverter helpers.
            double a2 = global::Client.Chart.MenuItemConverter.FreeDatabase(global::Client.Chart.DeploymentSettings.FreeDatabase(a1, 2) - global::Client.Chart.DeploymentSettings.FreeDatabase(a0, 2));

            Vector v2 = default(Vector);
            // v2 is filled from v0's two component readings in swapped order with the first
            // negated. It is then scaled by a2 and offset by invP1.
            global::Client.Chart.DeviceDictionary.FreeDatabase(ref v2, global::Client.Chart.DirectorySet.FreeDatabase(ref v0), -global::Client.Chart.ImageProvider.FreeDatabase(ref v0));
            v2 = global::Client.Chart.DeviceAttribute.FreeDatabase(v2, a2);
            v2 = global::Client.Chart.BitmapToken.FreeDatabase(v2, new Vector(global::Client.Chart.PathManager.FreeDatabase(ref invP1), global::Client.Chart.MemoryEditor.FreeDatabase(ref invP1)));
            // The apex is computed on ReduceDisk results, so it goes back through EditAspect
            // before it is stored in timerDisposed[2].
            return EditAspect(eventData, new Point(global::Client.Chart.ImageProvider.FreeDatabase(ref v2), global::Client.Chart.DirectorySet.FreeDatabase(ref v2)), true);
        }

        /// <summary>
        /// Ends the symbol after the specified mouse event.
        /// </summary>
        /// <param name="eventData">The target for the action.</param>
        /// <param name="elem">The element of event data.</param>
        /// <returns>True when the event was handled; otherwise; False.</returns>
        protected override bool ExitQueue(global::Client.Contracts.PathProvider eventData, global::Client.Contracts.ChartMouseEvent elem)
        {
            // Clearing this lets the next drag capture a new start corner in EditSymbol.
            dragStartPoint = new Point(0, 0);
            if (!baseCreated)
            {
                if (!Created)
                {
                    // lockCache is created lazily here, and DisposeAspect returns false until it
                    // exists.
                    if (lockCache == null)
                        lockCache = ResolveChartController(eventData);
                    // A base that has not latched fontEnabled must differ by more than 5 device
                    // units on both axes. Otherwise the tool reports Aborted and the event counts
                    // as handled.
                    if (!fontEnabled)
                    {
                        var point1 = lockCache.ResolveDevice(Points[0]);
                        var point2 = lockCache.ResolveDevice(Points[1]);
                        if (!(global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.PathManager.FreeDatabase(ref point1) - global::Client.Chart.PathManager.FreeDatabase(ref point2)) > 5 &&
                              global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.MemoryEditor.FreeDatabase(ref point1) - global::Client.Chart.MemoryEditor.FreeDatabase(ref point2)) > 5))
                        {
                            ReplaceMenu(new global::Client.Contracts.ToolStatusEventArgs(GarsaVik.Client.Contracts.Chart.ToolStatus.Aborted));
                            TestToolbox(EventArgs.Empty);
                            return true;
                        }
                    }

                    // Undoes one increment from ConnectStore, so the next ConnectStore call sees
                    // two corners and adds the apex. baseCreated then routes EditSymbol to the
                    // apex phase.
                    PointsCount--;
                    baseCreated = true;
                    ReplaceMenu(new global::Client.Contracts.ToolStatusEventArgs(GarsaVik.Client.Contracts.Chart.ToolStatus.Created));
                    TestToolbox(EventArgs.Empty);
                    return true;
                }
            }
            // Reached in the apex pass, because the block above sets baseCreated and returns.
            if (PointsCount >= 2 && !Created)
            {
                if (global::Client.Chart.MenuItemType.FreeDatabase(Key.LeftShift))
                {
                    Points[2] = timerDisposed[2];
                }
                else Points[2] = elem.ShowResource;

                // The base is reset from the anchors, so any changes to Points[0..1] during the
                // apex phase are dropped. QuotePage then runs and baseCreated is cleared.
                Points[0] = firstAnchor;
                Points[1] = secondAnchor;
                QuotePage();
                baseCreated = false;
                return true;
            }

            // When the last validation failed, false is returned without calling the base handler.
            return lastLog ? base.ExitQueue(eventData, elem) : lastLog;
        }

        /// <summary>
        /// Start move of the symbol After the specified mouse event.
        /// </summary>
        /// <param name="eventData">The target for the action.</param>
        /// <param name="elem">The element of event data.</param>
        /// <returns>True when the event was handled; otherwise; False.</returns>
        protected override bool ViewEditor(global::Client.Contracts.PathProvider eventData, global::Client.Contracts.ChartKeyEvent elem)
        {
            // Only left Shift while the triangle is unfinished is handled. Every other key returns
            // false so that other handlers can act.
            if (global::Client.Chart.MenuItemType.FreeDatabase(Key.LeftShift))
            {
                if (PointsCount >= 2)
                {
                    if (!Created)
                    {
                        if (baseCreated)
                        {
                            // The apex is recomputed from its current working position, so
                            // pressing Shift snaps it without a mouse event.
                            timerDisposed[2] = BatchBuildPath(eventData, timerDisposed[2]);
                        }
                        global::Client.Chart.ViewResolver.FreeDatabase(timerDisposed, Points, 0);
                        return true;
                    }
                }
            }
            return false;
        }

        private bool DisposeAspect(Point point1, Point point2)
        {
            // Compares the two corners after lockCache.ResolveDevice. Both axes must differ by
            // more than 5, and with no lockCache the result is false.
            if (lockCache != null)
            {
                var pt1 = lockCache.ResolveDevice(point1);
                var pt2 = lockCache.ResolveDevice(point2);
                return global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.PathManager.FreeDatabase(ref pt1) - global::Client.Chart.PathManager.FreeDatabase(ref pt2)) > 5 &&
                       global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.MemoryEditor.FreeDatabase(ref pt1) - global::Client.Chart.MemoryEditor.FreeDatabase(ref pt2)) > 5;
            }
            return false;
        }

        /// <summary>
        /// Show the level if block is in proper position.
        /// </summary>
        /// <param name="points">The points on the screen.</param>
        /// <returns>True if is drawn; otherwise; False.</returns>
        protected override bool ShowPath(Point[] points)
        {
            // The first and last points must be more than 5 apart on at least one axis.
            var isDrawn = global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.PathManager.FreeDatabase(ref points[0]) - global::Client.Chart.PathManager.FreeDatabase(ref points[points.Length - 1])) > 5 ||
                          global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.MemoryEditor.FreeDatabase(ref points[0]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[points.Length - 1])) > 5;

            if (isDrawn)
            {
                for (int i = 0; i < points.Length - 1; i++)
                {
                    // Any neighbouring pair that is 5 or less apart on both axes hides the shape.
                    if (!(global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.PathManager.FreeDatabase(ref points[i]) - global::Client.Chart.PathManager.FreeDatabase(ref points[i + 1])) > 5) &&
                        !(global::Client.Chart.ComponentResolver.FreeDatabase(global::Client.Chart.MemoryEditor.FreeDatabase(ref points[i]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[i + 1])) > 5))
                    {
                        isDrawn = false;
                        break;
                    }
                }
            }

            // With no selected corner, the size test alone decides.
            if (SelectedPoint < 0)
            {
                return isDrawn;
            }

            // Each flag compares the selected point's ratios along one edge: 0-1, 0-2 and 1-2. For
            // the selected corner at one end of an edge, the raw difference is 0, so with corner 0
            // selected only the 1-2 edge can pass. A zero denominator gives an infinity or NaN in
            // double arithmetic, and NaN compares false against 0.2.
            bool valOneInLimit = global::Client.Chart.ComponentResolver.FreeDatabase((global::Client.Chart.MemoryEditor.FreeDatabase(ref points[SelectedPoint]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[0])) / (global::Client.Chart.MemoryEditor.FreeDatabase(ref points[1]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[0])) -
                                                     (global::Client.Chart.PathManager.FreeDatabase(ref points[SelectedPoint]) - global::Client.Chart.PathManager.FreeDatabase(ref points[0])) / (global::Client.Chart.PathManager.FreeDatabase(ref points[1]) - global::Client.Chart.PathManager.FreeDatabase(ref points[0]))) > 0.2;

            bool valTwoInLimit = global::Client.Chart.ComponentResolver.FreeDatabase((global::Client.Chart.MemoryEditor.FreeDatabase(ref points[SelectedPoint]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[0])) / (global::Client.Chart.MemoryEditor.FreeDatabase(ref points[2]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[0])) -
                                                     (global::Client.Chart.PathManager.FreeDatabase(ref points[SelectedPoint]) - global::Client.Chart.PathManager.FreeDatabase(ref points[0])) / (global::Client.Chart.PathManager.FreeDatabase(ref points[2]) - global::Client.Chart.PathManager.FreeDatabase(ref points[0]))) > 0.2;

            bool valThreeInLimit = global::Client.Chart.ComponentResolver.FreeDatabase((global::Client.Chart.MemoryEditor.FreeDatabase(ref points[SelectedPoint]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[1])) / (global::Client.Chart.MemoryEditor.FreeDatabase(ref points[2]) - global::Client.Chart.MemoryEditor.FreeDatabase(ref points[1])) -
                                                       (global::Client.Chart.PathManager.FreeDatabase(ref points[SelectedPoint]) - global::Client.Chart.PathManager.FreeDatabase(ref points[1])) / (global::Client.Chart.PathManager.FreeDatabase(ref points[2]) - global::Client.Chart.PathManager.FreeDatabase(ref points[1]))) > 0.2;

            // When no edge gives a difference above 0.2, the shape is not treated as drawn.
            bool shouldCheckNearest = !valOneInLimit && !valTwoInLimit && !valThreeInLimit;
            return isDrawn && !shouldCheckNearest;
        }

        /// <summary>
        /// Returns the cursor for this tool.
        /// </summary>
        /// <returns>The cursor for this tool.</returns>
        protected override Cursor JoinCommand()
        {
            // A new Win32Cursor is built and stored in the Win32Cursor property on each call.
            Win32Cursor = new global::GarsaVik.Client.LayoutControls.Tools.Win32Cursor(global::GarsaVik.Client.LayoutControls.Tools.ColorScheme.Images.MarketAnalysis.ToolBar.Triangle);
            return Win32Cursor.Cursor;
        }

        protected override void QuoteSymbol(Rect diffRect, Rect viewBoxKey, global::Client.Contracts.IChartDrawingSurface context)
        {
            // Nothing is drawn until two corners exist. With exactly two, Points[2] still holds
            // whatever value that slot has.
            if (PointsCount < 2)
            {
                return;
            }

            context.SetDrawingTools(parentPropStore.Style, true);
            // The cast requires parentPropStore to be a ShareProperties, otherwise it throws
            // InvalidCastException. Style is applied before Style2.
            context.SetDrawingTools(((global::GarsaVik.Client.Chart.ViewModel.Tools.ShareProperties)parentPropStore).Style2, true);
            context.DrawTriangle(Points[0], Points[1], Points[2], IsAbsolutePositioning);
        }
    }
}
