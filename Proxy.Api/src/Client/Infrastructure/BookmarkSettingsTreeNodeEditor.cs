namespace Client.Infrastructure {
	internal sealed class BookmarkSettingsTreeNodeEditor
	{
		internal static nuint FreeComponent(byte[] items)
		{
			return (nuint)items.Length;
		}
	}
}
