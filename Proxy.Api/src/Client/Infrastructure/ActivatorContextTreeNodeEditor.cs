namespace Client.Infrastructure {
	internal sealed class ActivatorContextTreeNodeEditor
	{
		internal static byte[] FreeComponent(int size)
		{
			return new byte[size];
		}
	}
}
