/*
 * Keeps one static delegate that maps a MultiStageLeverageDTO to a MultiStageLeverage; it stays
 * null until some code assigns it.
 */
using System;
using GarsaVik.DTO;
using Model;

namespace Client.Infrastructure
{
	internal sealed class OptionsScopeTreeNodeEditor
	{
		internal static Func<MultiStageLeverageDTO, MultiStageLeverage> versionList;
	}
}
