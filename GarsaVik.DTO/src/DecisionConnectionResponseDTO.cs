/*
 * Carries one ModuleConnectionDecisionType value alongside the Id inherited from BaseDTO.
 */
using System;

namespace GarsaVik.DTO
{
	[Serializable]
	public class DecisionConnectionResponseDTO: BaseDTO
	{
		public ModuleConnectionDecisionType Decision { get; set; }
	}
}
