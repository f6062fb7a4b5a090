/*
 * Returns the length of a string array; a null array throws NullReferenceException.
 */
using System;

namespace Client.Infrastructure {
	internal sealed class WindowFactoryTreeNodeEditor
	{
		internal static int FreeComponent(string[] items)
		{
			return items.Length;
		}
	}
}
