using Model.Client;

namespace Client.Infrastructure {
	internal sealed class SelectionStreamTreeNodeEditor
	{
		internal static XmlFileDesignerFunctionType FreeComponent(object value)
		{
			// Throws NullReferenceException when value is null.
			return (XmlFileDesignerFunctionType)value;
		}
	}
}
