/*
 * Four access levels with implicit values 0 to 3 in declaration order.
 */
namespace GarsaVik.Common.Contracts.Client.Global
{
    public enum AccessType
    {
        Deny,
        ReadOnly,
        DenyWithInvestPassword,
        FullAccess
    }
}
