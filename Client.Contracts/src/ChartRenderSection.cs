namespace Client.Contracts
{
    using System;
    using System.Collections.Generic;

    public sealed class ChartRenderSection
    {
        private IndicatorsLinkedEventHandler eventHandler;

        public ChartRenderSection(Guid id, IRenderItem renderItemMain, IRenderItem renderItemVAxis)
        {
            Id = id;
            RenderItemMain = renderItemMain;
            RenderItemVAxis = renderItemVAxis;
            RenderItemHeaders = new List<IRenderItem>();
        }

        public Guid Id { get; private set; }

        public IList<IRenderItem> RenderItemHeaders { get; private set; }

        public IRenderItem RenderItemMain { get; private set; }

        public IRenderItem RenderItemVAxis { get; private set; }

        public event IndicatorsLinkedEventHandler RenderItemSelected
        {
            add
            {
                IndicatorsLinkedEventHandler prev;
                IndicatorsLinkedEventHandler loc = eventHandler;
                do
                {
                    prev = loc;
                    IndicatorsLinkedEventHandler handler = (IndicatorsLinkedEventHandler)Delegate.Combine(prev, value);
                    loc = System.Threading.Interlocked.CompareExchange<IndicatorsLinkedEventHandler>(ref eventHandler, handler, prev);
                } while (loc != prev);
            }
            remove
            {
                IndicatorsLinkedEventHandler prev;
                IndicatorsLinkedEventHandler loc = eventHandler;
                do
                {
                    prev = loc;
                    IndicatorsLinkedEventHandler handler = (IndicatorsLinkedEventHandler)Delegate.Remove(prev, value);
                    loc = System.Threading.Interlocked.CompareExchange<IndicatorsLinkedEventHandler>(ref eventHandler, handler, prev);
                } while (loc != prev);
            }
        }

        public event IndicatorsLinkedEventHandler versionList { add { RenderItemSelected += value; } remove { RenderItemSelected -= value; } }

        public void SplitAddin(object sender, IndicatorsLinkedEventArgs args) { Invoke(sender, args); }

        public void Invoke(object sender, IndicatorsLinkedEventArgs args)
        {
            IndicatorsLinkedEventHandler handler = eventHandler;
            if (handler != null)
                handler(sender, args);
        }
    }

    public sealed class IndicatorsLinkedEventArgs: EventArgs
    {
        private string owner;
        private string ma;

        public IndicatorsLinkedEventArgs(string owner, string ma)
        {
            this.OwnerIndicatorHeader = owner;
            this.MaIndicatorHeader = ma;
        }

        public string OwnerIndicatorHeader
        {
            get
            {
                return owner;
            }

            private set
            {
                this.owner = value;
            }
        }

        public string MaIndicatorHeader
        {
            get
            {
                return ma;
            }

            private set
            {
                this.ma = value;
            }
        }
    }

    
}
