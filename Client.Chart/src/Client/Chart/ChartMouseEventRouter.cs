/*
 * Routes chart mouse and key events to renderers. While the pointer is inside ClearAssembly, each
 * mouse method offers the event in converted coordinates to the view model's
 * RenderTradeSystemsManagement renderer and then to RenderItemMain. If neither handles it, the
 * first section whose main render block contains the pointer receives it in that block's own
 * coordinates. Key events go to RenderItemMain alone. Nothing is handled while the control has no
 * ViewModel.
 */
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;

namespace Client.Chart
{
    internal sealed class ChartMouseEventRouter : ChartMouseHandler
    {
        /// <summary>
        /// The last pointer position that passed the hit test. Each mouse method sets it before
        /// building the event it forwards.
        /// </summary>
        private Point lastPoint;

        public ChartMouseEventRouter(BitmapEventArgs versionList)
            : base(versionList)
        {
        }

        /// <summary>
        /// Unlike the other three mouse methods, this tests the full ClearAssembly without
        /// shrinking it.
        /// </summary>
        public override bool SortSolution(ChartMouseEvent args)
        {
            var handled = false;
            if (this.versionList.Control.ViewModel != null)
            {
                var area = this.versionList.ClearAssembly;
                if (area.Contains(args.ShowResource))
                {
                    lastPoint = args.ShowResource;
                    // The forwarded event carries DetachActivity's conversion of the point first
                    // and the raw screen point second. The key state is replaced by
                    // EventMouseKey.None.
                    var chartArgs = new ChartMouseEvent(this.versionList.DetachActivity(lastPoint), lastPoint, args.ConnectBookmark, EventMouseKey.None);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderTradeSystemsManagement).HideSolution(this.versionList, chartArgs);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderItemMain).HideSolution(this.versionList, chartArgs);
                }

                if (!handled)
                {
                    // Only the first section whose block contains the point is tried. The loop
                    // stops there even when that block's renderer returns false, so later
                    // overlapping sections never see the event.
                    foreach (var section in this.versionList.Control.Sections)
                    {
                        var blockArea = section.MainRenderBlock.ScreenRect;
                        if (blockArea.Contains(args.ShowResource))
                        {
                            var options = section.MainRenderBlock.CoordinateConverter;
                            // Screen coordinates are truncated to int. The block's
                            // CoordinateConverter then maps X through UnregisterWindow and Y
                            // through DisposeProject.
                            var blockPoint = new Point(options.UnregisterWindow((int)args.ShowResource.X), options.DisposeProject((int)args.ShowResource.Y));
                            handled = ((IChartItemRenderer)section.MainRenderBlock.RenderContext).HideSolution(section.MainRenderBlock, new ChartMouseEvent(blockPoint, args.ShowResource, args.ConnectBookmark, EventMouseKey.None));
                            break;
                        }
                    }
                }
            }

            return handled;
        }

        public override bool AttachOutline(ChartMouseEvent args)
        {
            var handled = false;
            if (this.versionList.Control.ViewModel != null)
            {
                var area = this.versionList.ClearAssembly;
                // Shrinks the hit area by 10 on each side. With ClearAssembly spanning X 0 to 500,
                // only X from 10 to 490 reaches the two view-model renderers. Points in the border
                // fall through to the section search.
                area.Inflate(-10, -10);
                if (area.Contains(args.ShowResource))
                {
                    lastPoint = args.ShowResource;
                    // This is the only mouse method that forwards args.ShowPane. The others pass
                    // EventMouseKey.None.
                    var chartArgs = new ChartMouseEvent(this.versionList.DetachActivity(lastPoint), lastPoint, args.ConnectBookmark, args.ShowPane);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderTradeSystemsManagement).PrintDevice(this.versionList, chartArgs);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderItemMain).PrintDevice(this.versionList, chartArgs);
                }

                if (!handled)
                {
                    foreach (var section in this.versionList.Control.Sections)
                    {
                        var blockArea = section.MainRenderBlock.ScreenRect;
                        if (blockArea.Contains(args.ShowResource))
                        {
                            var options = section.MainRenderBlock.CoordinateConverter;
                            var blockPoint = new Point(options.UnregisterWindow((int)args.ShowResource.X), options.DisposeProject((int)args.ShowResource.Y));
                            // The block renderer also receives ShowPane here, matching the
                            // view-model path above.
                            handled = ((IChartItemRenderer)section.MainRenderBlock.RenderContext).PrintDevice(section.MainRenderBlock, new ChartMouseEvent(blockPoint, args.ShowResource, args.ConnectBookmark, args.ShowPane));
                            break;
                        }
                    }
                }
            }

            return handled;
        }

        public override bool ExtractAction(ChartMouseEvent args)
        {
            var handled = false;
            if (this.versionList.Control.ViewModel != null)
            {
                var area = this.versionList.ClearAssembly;
                // Uses the same 10 px margin as AttachOutline, but the handler call is
                // ConnectAddin.
                area.Inflate(-10, -10);
                if (area.Contains(args.ShowResource))
                {
                    lastPoint = args.ShowResource;
                    var chartArgs = new ChartMouseEvent(this.versionList.DetachActivity(lastPoint), lastPoint, args.ConnectBookmark, EventMouseKey.None);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderTradeSystemsManagement).ConnectAddin(this.versionList, chartArgs);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderItemMain).ConnectAddin(this.versionList, chartArgs);
                }

                if (!handled)
                {
                    foreach (var section in this.versionList.Control.Sections)
                    {
                        var blockArea = section.MainRenderBlock.ScreenRect;
                        if (blockArea.Contains(args.ShowResource))
                        {
                            var options = section.MainRenderBlock.CoordinateConverter;
                            var blockPoint = new Point(options.UnregisterWindow((int)args.ShowResource.X), options.DisposeProject((int)args.ShowResource.Y));
                            handled = ((IChartItemRenderer)section.MainRenderBlock.RenderContext).ConnectAddin(section.MainRenderBlock, new ChartMouseEvent(blockPoint, args.ShowResource, args.ConnectBookmark, EventMouseKey.None));
                            break;
                        }
                    }
                }
            }

            return handled;
        }

        public override bool ExtractMethod(ChartMouseEvent args)
        {
            var handled = false;
            if (this.versionList.Control.ViewModel != null)
            {
                var area = this.versionList.ClearAssembly;
                // Uses the same 10 px margin again. Both the view-model renderers and the section
                // blocks are asked through ConnectTemplate.
                area.Inflate(-10, -10);
                if (area.Contains(args.ShowResource))
                {
                    lastPoint = args.ShowResource;
                    var chartArgs = new ChartMouseEvent(this.versionList.DetachActivity(lastPoint), lastPoint, args.ConnectBookmark, EventMouseKey.None);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderTradeSystemsManagement).ConnectTemplate(this.versionList, chartArgs);
                    if (!handled)
                        handled = ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderItemMain).ConnectTemplate(this.versionList, chartArgs);
                }

                if (!handled)
                {
                    foreach (var section in this.versionList.Control.Sections)
                    {
                        var blockArea = section.MainRenderBlock.ScreenRect;
                        if (blockArea.Contains(args.ShowResource))
                        {
                            var options = section.MainRenderBlock.CoordinateConverter;
                            var blockPoint = new Point(options.UnregisterWindow((int)args.ShowResource.X), options.DisposeProject((int)args.ShowResource.Y));
                            handled = ((IChartItemRenderer)section.MainRenderBlock.RenderContext).ConnectTemplate(section.MainRenderBlock, new ChartMouseEvent(blockPoint, args.ShowResource, args.ConnectBookmark, EventMouseKey.None));
                            break;
                        }
                    }
                }
            }

            return handled;
        }

        /// <summary>
        /// Returns false when there is no ViewModel. Otherwise RenderItemMain alone decides,
        /// through ChangeServer.
        /// </summary>
        public override bool DisconnectPciture(ChartKeyEvent args)
        {
            return this.versionList.Control.ViewModel != null && ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderItemMain).ChangeServer(this.versionList, args);
        }

        /// <summary>
        /// Same rule as DisconnectPciture, but it calls SplitImage on RenderItemMain.
        /// </summary>
        public override bool TestVector(ChartKeyEvent args)
        {
            return this.versionList.Control.ViewModel != null && ((IChartItemRenderer)this.versionList.Control.ViewModel.RenderItemMain).SplitImage(this.versionList, args);
        }
    }
}
