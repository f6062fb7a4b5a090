namespace Client.Contracts
{
    using System;
    using System.Collections.Generic;

    public sealed class ChartRenderSection
    {
        private ConfigFactory eventHandler;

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

        public event ConfigFactory RenderItemSelected
        {
            add
            {
                ConfigFactory prev;
                ConfigFactory loc = eventHandler;
                do
                {
                    prev = loc;
                    ConfigFactory handler = (ConfigFactory)Delegate.Combine(prev, value);
                    loc = System.Threading.Interlocked.CompareExchange<ConfigFactory>(ref eventHandler, handler, prev);
                } while (loc != prev);
            }
            remove
            {
                ConfigFactory prev;
                ConfigFactory loc = eventHandler;
                do
                {
                    prev = loc;
                    ConfigFactory handler = (ConfigFactory)Delegate.Remove(prev, value);
                    loc = System.Threading.Interlocked.CompareExchange<ConfigFactory>(ref eventHandler, handler, prev);
                } while (loc != prev);
            }
        }

        public event ConfigFactory versionList { add { RenderItemSelected += value; } remove { RenderItemSelected -= value; } }

        public void SplitAddin(object sender, IndicatorsLinkedEventArgs args) { Invoke(sender, args); }

        public void Invoke(object sender, IndicatorsLinkedEventArgs args)
        {
            ConfigFactory handler = eventHandler;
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
