/*
 * Keeps one static SocketServiceClient slot that any code in this assembly can share.
 */
namespace Client.Infrastructure
{
	internal sealed class PaneDictionaryTreeNodeEditor
	{
		internal static SocketServiceClient versionList;
	}
}
