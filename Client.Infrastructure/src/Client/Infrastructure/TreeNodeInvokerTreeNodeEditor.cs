/*
 * Keeps one static Tick slot that any code in this assembly can share.
 */
using Model;

namespace Client.Infrastructure
{
	internal sealed class TreeNodeInvokerTreeNodeEditor
	{
		internal static Tick versionList;
	}
}
