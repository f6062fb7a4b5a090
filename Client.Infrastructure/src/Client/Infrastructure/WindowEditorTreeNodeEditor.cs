/*
 * Reports whether two decimals differ in value; scale is ignored, so 1.0 and 1.00 count as equal.
 */
namespace Client.Infrastructure
{
	internal sealed class WindowEditorTreeNodeEditor
	{
		internal static bool FreeComponent(decimal left, decimal right)
		{
			return left != right;
		}
	}
}
