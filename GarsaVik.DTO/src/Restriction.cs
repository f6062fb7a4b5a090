/*
 * Restriction modes valued 0, 1, 2, then AllowPositive 4, ByCode 8.
 */
namespace GarsaVik.DTO
{
    public enum Restriction
    {
        All,
        Allow,
        Deny,
        AllowPositive = 4,
        ByCode = 8
    }
}
