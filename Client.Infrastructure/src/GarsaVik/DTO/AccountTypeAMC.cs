/*
 * Account kinds: Demo is 0, Trader is 1 and IPamm is set explicitly to 3, so no member has the
 * value 2.
 */
namespace GarsaVik.DTO
{
	public enum AccountTypeAMC
	{
		Demo,
		Trader,
		IPamm = 3
	}
}
