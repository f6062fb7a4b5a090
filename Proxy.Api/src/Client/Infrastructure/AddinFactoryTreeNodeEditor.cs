using System.Net;

namespace Client.Infrastructure {
	internal sealed class AddinFactoryTreeNodeEditor
	{
		internal static nuint FreeComponent(IPAddress[] items)
		{
			return (nuint)items.Length;
		}
	}
}
