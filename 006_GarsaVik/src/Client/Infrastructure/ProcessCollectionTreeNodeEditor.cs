using Model.Client;

namespace Client.Infrastructure {
	internal sealed class ProcessCollectionTreeNodeEditor
	{
		/// <summary>
		/// Unboxing throws InvalidCastException unless value is a boxed PaneDictionaryFunctionType
		/// or its underlying integer type, and NullReferenceException on null.
		/// </summary>
		internal static PaneDictionaryFunctionType FreeComponent(object value)
		{
			return (PaneDictionaryFunctionType)value;
		}
	}
}
