/*
 * Three account activation states; an unset value defaults to NotActivatedYet.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums
{
    public enum ActivationStatus
    {
        NotActivatedYet,
        Activated,
        Deactivated
    }
}
