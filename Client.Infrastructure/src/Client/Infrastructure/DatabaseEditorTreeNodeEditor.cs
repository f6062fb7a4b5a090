/*
 * Keeps one static SendOrPostCallback delegate; it stays null until some code assigns it.
 */
using System.Threading;

namespace Client.Infrastructure
{
	internal sealed class DatabaseEditorTreeNodeEditor
	{
		internal static SendOrPostCallback versionList;
	}
}
