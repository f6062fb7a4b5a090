// Types that the files call under other names: the bar provider, and the date ranges of the bar
// history (the same type as Model's time interval).
global using BarProvider = Client.Infrastructure.BarProvider;
global using PackageListFunctionType = Model.BuilderQueueFunctionType;
