namespace Client.Infrastructure {
	internal sealed class ToolbarSerializerTreeNodeEditor
	{
		internal static TradeFlow FreeComponent(object value)
		{
			// Returns null when value is not an TradeFlow.
			return value as TradeFlow;
		}
	}
}
