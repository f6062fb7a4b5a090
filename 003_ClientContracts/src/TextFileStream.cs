namespace Client.Contracts
{
    public struct TextFileStream
    {
        public static readonly TextFileStream Empty = new TextFileStream(0d, 0d);

        public static readonly TextFileStream Unbounded = new TextFileStream(double.NegativeInfinity, double.PositiveInfinity);

        public static TextFileStream versionList { get { return Empty; } }

        private double min;

        private double max;

        public TextFileStream(double min, double max)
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
        public bool ConnectBookmark(TextFileStream another) { return Contains(another); }
        public void ResolveAddin(TextFileStream target) { Union(target); }
        public void ResolveAddin(double value) { Union(value); }

        public bool Contains(TextFileStream another)
        {
            return (Min <= another.Min && Max >= another.Max);
        }



        public void Intersect(TextFileStream another)
        {
            if (Min < another.Min)
                Min = another.Min;

            if (Max > another.Max)
                Max = another.Max;
            return;
        }

        public void Union(TextFileStream target)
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
