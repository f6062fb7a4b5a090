/*
 * Zooms the vertical scale with a vertical drag measured from the press point. The new scale is
 * clamped to the range ExitAssembly allows. The offset is rescaled about the area's vertical
 * middle, so the center of the view stays put while zooming. On release, the ViewManager is told
 * once that the Y scale was set by hand.
 */
using System;
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Chart;
using GarsaVik.Client.Contracts.Chart;

namespace Client.Chart
{
    internal sealed class VerticalScaleZoomDrag : ChartMouseHandler
    {
        private Point startPoint = new Point(0, 0);
        private double startScale;
        private double startOffset;
        private bool scaleChanged;

        public VerticalScaleZoomDrag(BitmapEventArgs versionList)
            : base(versionList)
        {
            // Saving here gives startScale and startOffset values even before any press arrives.
            SaveStartState();
        }

        public override bool AttachOutline(ChartMouseEvent args)
        {
            startPoint = args.ShowResource;
            SaveStartState();
            return true;
        }

        public override bool ExtractAction(ChartMouseEvent args)
        {
            if (scaleChanged)
            {
                // Sent only when a move changed the scale. The flag is cleared so the next release
                // does not repeat it.
                this.versionList.Control.ViewManager.ManuallyScaledY();
                scaleChanged = false;
            }

            return false;
        }

        public override bool ExtractMethod(ChartMouseEvent args)
        {
            if (args.ConnectBookmark == EventMouseButton.Left)
            {
                var delta = args.ShowResource.Y - startPoint.Y;
                if (Math.Abs(delta) > double.Epsilon)
                {
                    scaleChanged = true;
                    // Dragging down 125 px halves the scale, and dragging up 125 px multiplies it
                    // by 1.5.
                    var scale = startScale * (1 - delta / 250);
                    if (!this.versionList.ExitAssembly.ShowResource)
                    {
                        // Scale is negative here, so these two tests keep its size between
                        // SplitAddin/Height and SplitAddin*MaxYZoomFactor/Height. With SplitAddin
                        // 100, Height 500 and factor 10, scale stays between -2 and -0.2.
                        if (scale > -(this.versionList.ExitAssembly.SplitAddin / this.versionList.ClearAssembly.Height))
                            scale = -(this.versionList.ExitAssembly.SplitAddin / this.versionList.ClearAssembly.Height);
                    }

                    if (!this.versionList.ExitAssembly.ShowResource)
                    {
                        if (scale < -(this.versionList.ExitAssembly.SplitAddin * this.versionList.Control.MaxYZoomFactor / this.versionList.ClearAssembly.Height))
                            scale = -(this.versionList.ExitAssembly.SplitAddin * this.versionList.Control.MaxYZoomFactor / this.versionList.ClearAssembly.Height);
                    }

                    // Only a negative scale is applied. Otherwise the move is still claimed but
                    // nothing changes.
                    if (scale < 0)
                    {
                        if (!this.versionList.ExitAssembly.ShowResource)
                        {
                            if (scale > -this.versionList.ExitAssembly.Min)
                                scale = -this.versionList.ExitAssembly.Min;
                        }

                        this.versionList.ListComponent = scale;
                        // startOffset was stored relative to half the height, so scaling it and
                        // adding half back zooms around the vertical middle.
                        var offset = startOffset * scale / startScale + this.versionList.ClearAssembly.Height / 2;
                        this.versionList.CheckEmulator = offset;
                        this.versionList.NavigateEditor();
                    }

                    return true;
                }
            }

            return false;
        }

        private void SaveStartState()
        {
            startScale = versionList.ListComponent;
            startOffset = versionList.CheckEmulator;
            startOffset -= versionList.ClearAssembly.Height / 2;
        }
    }
}
