/*
 * General error codes; the certificate request can fault with a detail carrying one of them.
 */
namespace GarsaVik.Common.Contracts.Client.Errors
{
    public enum CommonErrorCode
    {
        VersionIsObsolete,
        ServerIsTooBusy,
        TO_HELPER_LOCK_FAILED
    }
}
