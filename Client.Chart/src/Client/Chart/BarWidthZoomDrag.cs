/*
 * Turns a horizontal mouse drag into a bar-width zoom. A press records the starting width and
 * offset. Each left-button move scales the width by the distance from the press point and rescales
 * the offset to match. On release, autoscaled charts get SplitTextFile(false).
 */
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;

namespace Client.Chart
{
    internal sealed class BarWidthZoomDrag : ChartMouseHandler
    {
        private int[] allowedWidths;
        private Point startPoint;
        private double startBarWidth;
        private double startOffset;
        private double currentBarWidth;

        public BarWidthZoomDrag(BitmapEventArgs versionList)
            : base(versionList)
        {
        }

        public override bool AttachOutline(ChartMouseEvent args)
        {
            startPoint = args.ShowResource;
            SaveStartState();
            return true;
        }

        public override bool ExtractAction(ChartMouseEvent args)
        {
            if (this.versionList.Control.ViewProperties.Autoscale)
            {
                this.versionList.SplitTextFile(false);
                return true;
            }

            return false;
        }

        public override bool ExtractMethod(ChartMouseEvent args)
        {
            if (args.ConnectBookmark == EventMouseButton.Left)
            {
                var delta = args.ShowResource.X - startPoint.X;
                if (delta != 0)
                {
                    // Every 250 px of drag adds or removes the whole starting width. With
                    // startBarWidth 0.01, a 125 px drag right gives 0.015. A 250 px drag left
                    // gives 0, which fails the width check below and leaves the chart unchanged.
                    currentBarWidth = startBarWidth * (1 + delta / 250);
                    var width = AddinSite.FreeDatabase(currentBarWidth * this.versionList.SplitWindow.Width);
                    if (width >= 1)
                    {
                        // Takes the first entry of allowedWidths that is at least width. If no
                        // entry is, width keeps its computed value.
                        foreach (var allowed in allowedWidths)
                        {
                            if (width <= allowed)
                            {
                                width = allowed;
                                break;
                            }
                        }

                        this.versionList.QuoteStub = width / this.versionList.SplitWindow.Width;
                        var endMarkerOffset = this.versionList.ClearAssembly.Width * this.versionList.Control.DataEndMarkerPos;
                        // The offset beyond the end marker grows in proportion to the bar width.
                        // With startOffset 400 and the width doubled, it becomes 800 plus the
                        // end-marker offset.
                        this.versionList.SelectContext = startOffset * this.versionList.QuoteStub / startBarWidth + endMarkerOffset;
                        this.versionList.NavigateEditor();
                    }

                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Moves the drag origin without saving the start width again. Later deltas are measured
        /// from point but still scale the width saved at the press.
        /// </summary>
        public void DisposeProject(Point point)
        {
            startPoint = point;
        }

        private void SaveStartState()
        {
            startBarWidth = versionList.QuoteStub;
            currentBarWidth = startBarWidth;
            startOffset = versionList.SelectContext;
            var endMarkerOffset = versionList.ClearAssembly.Width * versionList.Control.DataEndMarkerPos;
            // The end-marker part is taken off here and added back in ExtractMethod, so only the
            // offset past the marker is scaled.
            startOffset -= endMarkerOffset;
        }
    }
}
