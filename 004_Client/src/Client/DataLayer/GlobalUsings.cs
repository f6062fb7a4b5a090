// Types that the files name under other names: the chart that the chart repository stores is
// 023's IChart, the services the readable files call MemorySet are the domain event manager, and
// their instrument pool is the instruments processor.
global using IChart = GarsaVik.Model.Client.Chart.IChart;
global using MemorySet = Model.IEventManager;
global using IInstrumentPool = Model.Client.IInstrumentsProcessor;
