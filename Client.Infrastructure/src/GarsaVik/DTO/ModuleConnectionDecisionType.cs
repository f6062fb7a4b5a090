/*
 * Connection decisions numbered implicitly from 0 in order: None, Allow, Deny, then Limited as 3.
 */
namespace GarsaVik.DTO
{
	public enum ModuleConnectionDecisionType
	{
		None,
		Allow,
		Deny,
		Limited
	}
}
