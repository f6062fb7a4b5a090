/*
 * Resets the caller's Guid variable to its default value through the reference.
 */
using System;

namespace Client.Infrastructure {
	internal sealed class TemplateTreeTreeNodeEditor
	{
		internal static void FreeComponent(ref Guid value)
		{
			value = default(Guid);
		}
	}
}
