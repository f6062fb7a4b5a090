using Model.Client;

namespace Client.Infrastructure
{
	internal sealed class ReferenceLoaderTreeNodeEditor
	{
		internal static IndicatorBinary FreeComponent(object value)
		{
			// Throws InvalidCastException unless value is a boxed IndicatorBinary or its
			// underlying integer type.
			return (IndicatorBinary)value;
		}
	}
}
