/*
 * Keeps one static list of MultiStageLeverage items; it stays null until some code assigns it.
 */
using System.Collections.Generic;
using Model;

namespace Client.Infrastructure
{
	internal sealed class DockingPaneCollectionTreeNodeEditor
	{
		internal static List<MultiStageLeverage> versionList;
	}
}
