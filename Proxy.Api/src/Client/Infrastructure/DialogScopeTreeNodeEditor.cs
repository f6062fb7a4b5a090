namespace Client.Infrastructure {
	internal sealed class DialogScopeTreeNodeEditor
	{
		internal static byte[] FreeComponent(object value)
		{
			return (byte[])value;
		}
	}
}
