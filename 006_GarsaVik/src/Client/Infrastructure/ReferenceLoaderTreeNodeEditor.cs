using Model.Client;

namespace Client.Infrastructure
{
	internal sealed class ReferenceLoaderTreeNodeEditor
	{
		internal static StreamServiceFunctionType FreeComponent(object value)
		{
			// Throws InvalidCastException unless value is a boxed StreamServiceFunctionType or its
			// underlying integer type.
			return (StreamServiceFunctionType)value;
		}
	}
}
