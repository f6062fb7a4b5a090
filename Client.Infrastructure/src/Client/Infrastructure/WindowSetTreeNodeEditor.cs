/*
 * Converts a long to decimal implicitly; every long value fits exactly, so nothing is rounded.
 */
namespace Client.Infrastructure
{
	internal sealed class WindowSetTreeNodeEditor
	{
		internal static decimal FreeComponent(long value)
		{
			return value;
		}
	}
}
