namespace Client.Contracts
{
    using System;

    public sealed class DomainLayout: EventArgs
    {
        private PaneCollection page;

        public DomainLayout(PaneCollection page)
        {
            this.RenderItem = page;
        }

        public PaneCollection RenderItem
        {
            get
            {
                return page;
            }

            private set
            {
                this.page = value;
            }
        }
    }

    
}
