using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.TradeSystems;

namespace Tests.GarsaVikModel
{
    /// <summary>M1 bars at indexes 1..n whose close is given; high = close + 1, low = close - 1.</summary>
    internal sealed class FakeBarSeries : IBarSeries
    {
        private readonly List<Bar> _bars = new List<Bar>();

        public FakeBarSeries(params double[] closes)
        {
            foreach (var c in closes) Add(c);
        }

        public void Add(double close)
        {
            var time = TimeConverter.IndexToDateTime(_bars.Count + 1, Period.M1);
            _bars.Add(new Bar(time, close - 0.5, close, close + 1, close - 1, 10));
        }

        public void RaiseBarsChanged(IndexRange range) { BarsChanged?.Invoke(this, range); }

        public Bar this[int index]
        {
            get { return index >= 1 && index <= _bars.Count ? _bars[index - 1] : null; }
            set { }
        }

        public IndexRange Range => new IndexRange(1, _bars.Count);
        public IndexRange MaxRange => Range;
        public Guid InstrumentId { get; } = Guid.NewGuid();
        public Period Period => Period.M1;
        public PriceType PriceType => PriceType.Bid;
        public int PriceScale => 5;
        public void PrepareRange(IndexRange range) { }
        public SeriesRange<Bar> ExportRange(IndexRange range) =>
            new SeriesRange<Bar>(range, Enumerable.Range(range.From, range.Length).Select(i => this[i]).ToArray());
        public void AttachChart(Guid chartId) { }
        public void DetachChart(Guid chartId) { }
        public DateTime IndexToDateTime(int index) => TimeConverter.IndexToDateTime(index, Period);
        public event EventHandler<IndexRange> BarsChanged;
        public event EventHandler<IndexRange> BarsPreparing;
        public void Dispose() { }
    }

    /// <summary>
    /// Any interface of the host: each member returns the value named in Values, else the default of
    /// its type.
    /// </summary>
    internal sealed class HostStub : RealProxy, System.Runtime.Remoting.IRemotingTypeInfo
    {
        public readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public HostStub() : base(typeof(MarshalByRefObject)) { }

        public T As<T>() => (T)GetTransparentProxy();

        public string TypeName { get; set; }

        public bool CanCastTo(Type fromType, object o) => true;

        public override IMessage Invoke(IMessage msg)
        {
            var call = (IMethodCallMessage)msg;
            var type = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
            object value;
            if (!Values.TryGetValue(call.MethodName, out value))
                value = type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
            return new ReturnMessage(value, null, 0, call.LogicalCallContext, call);
        }
    }

    internal static class Host
    {
        /// <summary>
        /// Mono has no WPF: the first method to mention IndicatorInfo, whose Icon is a WPF
        /// ImageSource, fails to compile with TypeLoadException. Mono then compiles it again with
        /// that type left out, so the second call runs; elsewhere the first call runs.
        /// </summary>
        public static void WithoutWpf(Action action)
        {
            try { action(); }
            catch (TypeLoadException) { action(); }
        }

        /// <summary>The data a host hands a program: one instrument, trading, a live connection.</summary>
        public static IProgramDataProvider DataProvider()
        {
            var instruments = new HostStub();
            instruments.Values["get_Item"] = new HostStub().As<IInstrument>();
            var connection = new HostStub();
            connection.Values["get_IsConnected"] = true;
            var host = new HostStub();
            host.Values["get_Instrumnents"] = instruments.As<IInstrumentCollection>();
            host.Values["get_TradeProvider"] = new HostStub().As<ITrade>();
            host.Values["get_ConnectionProvider"] = connection.As<IConnectionProvider>();
            return host.As<IProgramDataProvider>();
        }

        public static IExecutionController ActiveController()
        {
            var controller = new HostStub();
            controller.Values["get_Status"] = ExecutionStatus.Active;
            return controller.As<IExecutionController>();
        }
    }
}
