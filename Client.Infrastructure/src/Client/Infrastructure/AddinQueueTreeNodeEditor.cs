/*
 * Holds one static string field that any code in this assembly can share.
 */
namespace Client.Infrastructure
{
	internal sealed class AddinQueueTreeNodeEditor
	{
		internal static string versionList;
	}
}
