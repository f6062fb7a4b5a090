/*
 * Supplies a culture as an LCID integer, the same form that SupoportedCulures returns.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    public interface ILocalizationContext
    {
        int GetLCID();
    }
}
