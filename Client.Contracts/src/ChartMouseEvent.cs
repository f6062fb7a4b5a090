namespace Client.Contracts
{
    using System.Windows;
    using GarsaVik.Client.Contracts.Chart;

    public struct ChartMouseEvent
    {
        private readonly Point startPoint;
        private readonly Point endPoint;
        private readonly EventMouseButton button;
        private readonly EventMouseKey key;

        public ChartMouseEvent(Point startPoint, Point endPoint, EventMouseButton button, EventMouseKey key = EventMouseKey.None)
        {
            this.startPoint = startPoint;
            this.endPoint = endPoint;
            this.button = button;
            this.key = key;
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

        public EventMouseButton Button
        {
            get
            {
                return button;
            }
        }

        public EventMouseKey Key
        {
            get
            {
                return key;
            }
        }

        public Point SplitAddin { get { return startPoint; } }
        public Point ShowResource { get { return endPoint; } }
        public EventMouseButton ConnectBookmark { get { return button; } }
        public EventMouseKey ShowPane { get { return key; } }
    }
}
