/*
 * Clears the caller's nullable decimal through the reference, so its HasValue is false afterwards.
 */
namespace Client.Infrastructure
{
	internal sealed class ResourceTreeNodeEditor
	{
		internal static void FreeComponent(ref decimal? value)
		{
			value = null;
		}
	}
}
