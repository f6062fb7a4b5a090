using Model.Client;

namespace Client.Infrastructure {
	internal sealed class ProcessCollectionTreeNodeEditor
	{
		/// <summary>
		/// Unboxing throws InvalidCastException unless value is a boxed TradeSystemBinary
		/// or its underlying integer type, and NullReferenceException on null.
		/// </summary>
		internal static TradeSystemBinary FreeComponent(object value)
		{
			return (TradeSystemBinary)value;
		}
	}
}
