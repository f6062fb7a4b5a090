namespace Client.Contracts
{
    using System.Windows;

    public struct PointSegment
    {
        private Point startPoint;
        private Point endPoint;

        public PointSegment(double startPointX, double startPointY, double endPointX, double endPointY = 0)
        {
            startPoint = new Point(startPointX, startPointY);
            endPoint = new Point(endPointX, endPointY);
        }

        public PointSegment(Point startPoint, Point endPoint)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
        }

        public Point StartPoint
        {
            get
            {
                return startPoint;
            }
        }

        public Point EndPoint
        {
            get
            {
                return endPoint;
            }
        }

        public void Offset(double offsetX, double offsetY)
        {
            ProcessProvider.FreeDatabase(ref startPoint, offsetX, offsetY);
        }

        public void Extend(double offsetX, double offsetY)
        {
            ProcessProvider.FreeDatabase(ref endPoint, offsetX, offsetY);
        }

        public Point ClearSymbol { get { return startPoint; } }
        public Point SortProcess { get { return endPoint; } }
        public void SplitAddin(double offsetX, double offsetY) { Extend(offsetX, offsetY); }
    }
}
