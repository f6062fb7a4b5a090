/*
 * Cast converts an object to BalanceChart with a direct cast, so a mismatched type throws.
 */
using GarsaVik.Client.GFX.Charts;

namespace Client.Components
{
    internal sealed class RegistryAttribute
    {
        internal static BalanceChart Cast(object value)
        {
            return (BalanceChart)value;
        }
    }
}
