namespace Client.Contracts
{
    using System.Windows.Input;

    public struct ChartKeyEvent
    {
        private readonly Key key;

        public ChartKeyEvent(Key key)
        {
            this.key = key;
        }

        public Key Key
        {
            get
            {
                return key;
            }
        }

        public Key FreeDatabase { get { return key; } }
    }
}
