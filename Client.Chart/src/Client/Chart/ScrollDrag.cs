/*
 * Scrolls the chart by dragging, coasts after a fast release, and lets the user drag the data-end
 * marker. A press either grabs the marker, when CheckFile hits it, or starts a pan. Moves either
 * pan by incremental deltas or move the marker. On release, a 15 ms timer may replay the last
 * delta with decay; otherwise the drag finishes at once. Scroll stores the last deltas as
 * velocity, which both release and OnInertiaTick read.
 */
using System;
using System.Windows;
using Client.Contracts;
using GarsaVik.Client.Contracts.Chart;

namespace Client.Chart
{
    internal sealed class ScrollDrag : ChartMouseHandler
    {
        /// <summary>
        /// Limits, as fractions of the ClearAssembly width, for a dragged end marker.
        /// </summary>
        private const double MinEndMarkerPos = 0.5;
        private const double MaxEndMarkerPos = 0.99;
        private readonly System.Windows.Forms.Timer inertiaTimer = new System.Windows.Forms.Timer();
        private Point lastPoint;
        private bool isDraggingEndMarker;
        private double velocityX;
        private double velocityY;

        public ScrollDrag(BitmapEventArgs versionList)
            : base(versionList)
        {
            inertiaTimer.Interval = 15;
            inertiaTimer.Tick += OnInertiaTick;
        }

        public bool CheckDisk => inertiaTimer.Enabled;

        /// <summary>
        /// Hit test for the marker grip. The point must lie strictly within 8 px either side of the
        /// marker's X and strictly between area.Top and area.Top + 10. With Left 0, width 1000 and
        /// DataEndMarkerPos 0.9, X must fall between 892 and 908.
        /// </summary>
        public bool CheckFile(Point point)
        {
            var area = this.versionList.ClearAssembly;
            var markerX = area.Left + area.Width * this.versionList.Control.DataEndMarkerPos;
            if (point.X > markerX - 8)
            {
                if (point.X < markerX + 8 && point.Y > area.Top)
                    return point.Y < area.Top + 10;
            }

            return false;
        }

        public override bool AttachOutline(ChartMouseEvent args)
        {
            this.versionList.SplitAssembly(false);
            // Stopping the timer and zeroing velocity first means a press during a coast halts it.
            inertiaTimer.Stop();
            velocityX = 0;
            velocityY = 0;
            lastPoint = args.ShowResource;
            isDraggingEndMarker = CheckFile(lastPoint);
            if (isDraggingEndMarker)
            {
                this.versionList.Control.ReplaceStub(true);
                return true;
            }

            return false;
        }

        public override bool ExtractAction(ChartMouseEvent args)
        {
            // Velocity is only the last move's delta. A release after a step of more than 5 px on
            // either axis coasts, starting at double that step.
            if (Math.Abs(velocityX) > 5 || Math.Abs(velocityY) > 5)
            {
                velocityX *= 2;
                velocityY *= 2;
                this.versionList.SplitAssembly(true);
                inertiaTimer.Start();
            }
            else
            {
                if (isDraggingEndMarker)
                {
                    this.versionList.Control.ScrollToEnd();
                }

                FinishScroll();
            }

            return true;
        }

        /// <summary>
        /// Copies drag state from another instance and rebinds to owner. The other's timer is not
        /// taken over, so a coast running there does not continue here.
        /// </summary>
        public void CheckQueue(ScrollDrag other, BitmapEventArgs owner)
        {
            this.versionList = owner;
            lastPoint = other.lastPoint;
            isDraggingEndMarker = other.isDraggingEndMarker;
            velocityX = other.velocityX;
            velocityY = other.velocityY;
        }

        public override bool ExtractMethod(ChartMouseEvent args)
        {
            if (args.ConnectBookmark == EventMouseButton.Left)
            {
                var point = args.ShowResource;
                // Deltas are taken from the previous move, not the press, because lastPoint
                // advances on every call.
                var deltaX = point.X - lastPoint.X;
                var deltaY = point.Y - lastPoint.Y;
                if (!isDraggingEndMarker)
                {
                    this.versionList.Control.DeployProject(this.versionList.Control.ViewProperties.Autoscale ? PathType.FreeDatabase() : ClientLayout.FreeDatabase());
                    Scroll(deltaX, deltaY);
                }

                lastPoint = point;
                var area = this.versionList.ClearAssembly;
                if (isDraggingEndMarker)
                {
                    this.versionList.Control.DeployProject(PathType.FreeDatabase());
                    // For example, X 300 px into a 1000 px area gives 0.3, which is raised to 0.5.
                    var position = (point.X - area.X) / area.Width;
                    if (position < MinEndMarkerPos)
                        position = MinEndMarkerPos;
                    if (position > MaxEndMarkerPos)
                        position = MaxEndMarkerPos;
                    this.versionList.Control.DataEndMarkerPos = position;
                    this.versionList.Control.ReplaceStub(true);
                }

                return true;
            }

            // Moves with other buttons are claimed only while coasting.
            return inertiaTimer.Enabled;
        }

        /// <summary>
        /// Starts a coast whose speed is delta, because Scroll stores it as velocityX, with zero
        /// vertical speed.
        /// </summary>
        public void EditActivity(int delta)
        {
            Scroll(delta, 0);
            this.versionList.SplitAssembly(true);
            inertiaTimer.Start();
        }

        private void Scroll(double deltaX, double deltaY)
        {
            if (Math.Abs(deltaX) > 1.0E-3d)
            {
                // The offset is clamped between EnableStore() and DetachLine() unless
                // ProcessResource.ShowResource is set.
                var offset = this.versionList.SelectContext + deltaX;
                if (!this.versionList.ProcessResource.ShowResource)
                {
                    var minOffset = this.versionList.EnableStore();
                    if (offset < minOffset)
                        offset = minOffset;
                    var maxOffset = this.versionList.DetachLine();
                    if (offset > maxOffset)
                        offset = maxOffset;
                }

                this.versionList.SelectContext = offset;
            }

            if (Math.Abs(deltaY) > 1.0E-3d)
            {
                if (!this.versionList.Control.ViewProperties.Autoscale)
                {
                    // Vertical panning applies only without autoscale. CheckEmulator is never left
                    // below the area height.
                    this.versionList.CheckEmulator += deltaY;
                    if (this.versionList.ClearAssembly.Height > this.versionList.CheckEmulator)
                        this.versionList.CheckEmulator = this.versionList.ClearAssembly.Height;
                }
            }

            // Recorded even when a delta fell under the 0.001 threshold, so a tiny last move
            // yields near-zero velocity.
            velocityX = deltaX;
            velocityY = deltaY;
            if (this.versionList.Control.ViewProperties.Autoscale)
            {
                this.versionList.SplitTextFile(true);
            }

            this.versionList.NavigateEditor();
        }

        private void FinishScroll()
        {
            if (isDraggingEndMarker)
            {
                versionList.Control.ReplaceStub(false);
            }

            versionList.ResolveDockingPane();
        }

        private void OnInertiaTick(object sender, EventArgs e)
        {
            Scroll(velocityX, velocityY);
            // Each tick scales the speed by 0.85. Starting from 20 px, twelve ticks bring it to
            // about 2.8, under the 3 px stop threshold. At the 15 ms interval that is roughly 180
            // ms.
            velocityX *= 0.85;
            velocityY *= 0.85;
            if (Math.Abs(velocityX) < 3)
            {
                if (Math.Abs(velocityY) < 3)
                {
                    this.versionList.SplitAssembly(false);
                    inertiaTimer.Stop();
                    FinishScroll();
                }
            }
        }

        /// <summary>
        /// Frees the inertia timer when the handler is torn down.
        /// </summary>
        protected override void UnregisterWindow()
        {
            inertiaTimer.Dispose();
        }
    }
}
