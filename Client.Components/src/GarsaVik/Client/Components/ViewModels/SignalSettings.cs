namespace GarsaVik.Client.Components.ViewModels
{
    /// <summary>
    /// Defaults of the market watch's signals. No part declares this type; MarketWatchViewModel
    /// opens the signal editor and the chart on this symbol when none is chosen, the same default
    /// instrument the tester's toolbar uses.
    /// </summary>
    internal static class SignalSettings
    {
        public const string DefaultSignal = "EURUSD";
    }

    /// <summary>
    /// Error texts of the market watch. No part declares this type.
    /// </summary>
    internal static class ErrorMessages
    {
        public const string SignalRemoveError = "The signal could not be removed.";
    }
}
