namespace Client.Contracts
{
    public struct DoubleRange
    {
        public static readonly DoubleRange Empty = new DoubleRange(0d, 0d);

        public static readonly DoubleRange Unbounded = new DoubleRange(double.NegativeInfinity, double.PositiveInfinity);

        public static DoubleRange versionList { get { return Empty; } }

        private double min;

        private double max;

        public DoubleRange(double min, double max)
            : this()
        {
            this.Min = min;
            this.Max = max;
        }


        public bool IsEmpty
        {
            get
            {
                return Min == 0d && Max == 0d;
            }
        }

        public double Min
        {
            get
            {
                return min;
            }

            private set
            {
                min = value;
            }
        }

        public double Max
        {
            get
            {
                return max;
            }

            private set
            {
                max = value;
            }
        }

        public double Length
        {
            get
            {
                return Max - Min;
            }
        }




        public bool ShowResource { get { return IsEmpty; } }
        public double SplitAddin { get { return Length; } }
        public bool ConnectBookmark(DoubleRange another) { return Contains(another); }
        public void ResolveAddin(DoubleRange target) { Union(target); }
        public void ResolveAddin(double value) { Union(value); }

        public bool Contains(DoubleRange another)
        {
            return (Min <= another.Min && Max >= another.Max);
        }



        public void Intersect(DoubleRange another)
        {
            if (Min < another.Min)
                Min = another.Min;

            if (Max > another.Max)
                Max = another.Max;
            return;
        }

        public void Union(DoubleRange target)
        {
            if (target.IsEmpty)
                return;

            if (IsEmpty)
            {
                Min = target.Min;
                Max = target.Max;
                return;
            }

            if (Min > target.Min)
                Min = target.Min;

            if (Max < target.Max)
                Max = target.Max;
        }

        public void Union(double value)
        {
            if (IsEmpty)
            {
                Min = value;
                Max = value;
                return;
            }

            if (Min > value)
                Min = value;

            if (Max < value)
                Max = value;
        }
    }
    
}
