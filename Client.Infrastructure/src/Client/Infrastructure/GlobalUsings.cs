// A type that the files call under another name: the date ranges of the bar history (the same type
// as Model's time interval).
global using PackageListFunctionType = Model.DateTimeRange;
