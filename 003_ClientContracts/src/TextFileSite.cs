namespace Client.Contracts
{
    using System.Windows.Input;

    public struct TextFileSite
    {
        private readonly Key key;

        public TextFileSite(Key key)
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
