namespace Client.Contracts
{
    using System;

    public sealed class DomainLayout: EventArgs
    {
        private IRenderItem page;

        public DomainLayout(IRenderItem page)
        {
            this.RenderItem = page;
        }

        public IRenderItem RenderItem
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
