/*
 * Casts an object to IStandardTesterRepository; null passes through, and an object that does not
 * implement it throws InvalidCastException.
 */
using Model.Client;

namespace Client.Infrastructure {
	internal sealed class SelectionStreamTreeNodeEditor
	{
		internal static IStandardTesterRepository FreeComponent(object value)
		{
			return (IStandardTesterRepository)value;
		}
	}
}
