/*
 * Four account kinds, numbered 0 (Demo) to 3 (Investor) by default.
 */
namespace Proxy.Api.Login.Enum
{
    public enum AccountTypeEnum
    {
        Demo,
        Trader,
        Manager,
        Investor
    }
}
