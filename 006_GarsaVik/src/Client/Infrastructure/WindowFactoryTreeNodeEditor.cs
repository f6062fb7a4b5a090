using System;

namespace Client.Infrastructure {
	internal sealed class WindowFactoryTreeNodeEditor
	{
		internal static nuint FreeComponent(string[] items)
		{
			// Throws NullReferenceException on a null array.
			return (nuint)items.Length;
		}
	}
}
