/*
 * Keeps one static untyped object slot; it stays null until some code assigns it.
 */
namespace Client.Infrastructure
{
	internal sealed class PackageProviderTreeNodeEditor
	{
		internal static object versionList;
	}
}
