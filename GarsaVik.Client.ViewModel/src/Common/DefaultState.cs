/*
 * Holds the default instrument symbol as a const, so its value is fixed at compile time.
 */
namespace GarsaVik.Client.ViewModel.Common
{
    public static class DefaultState
    {
        public const string DefaultInstrument = "EURUSD";
    }
}
