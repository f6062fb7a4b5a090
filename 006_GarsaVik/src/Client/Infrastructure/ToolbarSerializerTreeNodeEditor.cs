namespace Client.Infrastructure {
	internal sealed class ToolbarSerializerTreeNodeEditor
	{
		internal static ImageServiceTreeNodeEditor FreeComponent(object value)
		{
			// Returns null when value is not an ImageServiceTreeNodeEditor.
			return value as ImageServiceTreeNodeEditor;
		}
	}
}
