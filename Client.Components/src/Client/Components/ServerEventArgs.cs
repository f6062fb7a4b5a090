/*
 * Cast converts an object to OptimizationResultData with a direct cast, so a mismatched type
 * throws.
 */
using GarsaVik.Client.ViewModel.Optimization;

namespace Client.Components
{
    internal sealed class ServerEventArgs
    {
        internal static OptimizationResultData Cast(object value)
        {
            return (OptimizationResultData)value;
        }
    }
}
