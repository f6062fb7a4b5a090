using System;

namespace Client.Infrastructure
{
	internal sealed class ControlEditorTreeNodeEditor
	{
		internal static bool FreeComponent(Guid left, Guid right)
		{
			return left == right;
		}
	}
}
