/*
 * Restriction values: All is 0, Allow 1 and Deny 2, then AllowPositive 4 and ByCode 8.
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
