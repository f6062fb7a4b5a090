/*
 * Clears the caller's nullable long through the reference, so its HasValue is false afterwards.
 */
namespace Client.Infrastructure {
	internal sealed class TextFileTypeTreeNodeEditor
	{
		internal static void FreeComponent(ref long? value)
		{
			value = null;
		}
	}
}
