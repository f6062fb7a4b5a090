/*
 * Clears the caller's nullable Guid through the reference, so its HasValue is false afterwards.
 */
using System;

namespace Client.Infrastructure
{
	internal sealed class ToolboxDesignerTreeNodeEditor
	{
		internal static void FreeComponent(ref Guid? value)
		{
			value = null;
		}
	}
}
