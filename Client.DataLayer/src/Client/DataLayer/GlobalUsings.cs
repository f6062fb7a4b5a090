// The chart that the charts repository stores is 023's IChart, named here for the files that do
// not import its namespace. Types that the files name under other names: the services the
// readable files call MemorySet are the domain event manager, and their instrument pool is the
// instruments processor.
global using IChart = GarsaVik.Model.Client.Chart.IChart;
global using MemorySet = Model.IEventManager;
global using IInstrumentPool = Model.Client.IInstrumentsProcessor;
