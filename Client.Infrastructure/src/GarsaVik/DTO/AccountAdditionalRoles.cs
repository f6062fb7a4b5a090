/*
 * Account roles stored as bit flags; combining both members with bitwise OR gives the value 3.
 */
using System;

namespace GarsaVik.DTO
{
	[Flags]
	public enum AccountAdditionalRoles
	{
		None = 1,
		Dealer = 2
	}
}
