namespace Client.Contracts
{
    using System;

    public sealed class ChartRenderItemEventArgs: EventArgs
    {
        private IRenderItem page;

        public ChartRenderItemEventArgs(IRenderItem page)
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
