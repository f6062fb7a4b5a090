/*
 * Keeps one static predicate over Guid values; it stays null until some code assigns it.
 */
using System;

namespace Client.Infrastructure
{
	internal sealed class QueueDesignerTreeNodeEditor
	{
		internal static Func<Guid, bool> versionList;
	}
}
