/*
 * Keeps one static DomainEntity slot that any code in this assembly can share.
 */
using Model;

namespace Client.Infrastructure
{
	internal sealed class DockingPaneScopeTreeNodeEditor
	{
		internal static DomainEntity versionList;
	}
}
