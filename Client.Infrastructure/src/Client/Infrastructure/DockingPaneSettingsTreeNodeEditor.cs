/*
 * Keeps one static byte array slot; it stays null until some code assigns it.
 */
namespace Client.Infrastructure
{
	internal sealed class DockingPaneSettingsTreeNodeEditor
	{
		internal static byte[] versionList;
	}
}
