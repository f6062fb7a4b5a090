/*
 * Allocates a string array of the given length, with every element set to null.
 */
namespace Client.Infrastructure {
	internal sealed class ProcessScopeTreeNodeEditor
	{
		internal static string[] FreeComponent(int length)
		{
			return new string[length];
		}
	}
}
