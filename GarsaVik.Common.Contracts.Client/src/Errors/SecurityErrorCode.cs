/*
 * Security failure reasons: not found, missing right or locked account, valued 0 to 2.
 */
namespace GarsaVik.Common.Contracts.Client.Errors
{
    public enum SecurityErrorCode
    {
        NotFound,
        NoRight,
        AccountIsLocked,
    }
}
