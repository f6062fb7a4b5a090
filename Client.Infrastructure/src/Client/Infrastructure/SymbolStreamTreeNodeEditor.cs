/*
 * Casts an object to ErrorSummary; null passes through, and a value of any other type throws
 * InvalidCastException.
 */
using Proxy.Api.Common;

namespace Client.Infrastructure {
	internal sealed class SymbolStreamTreeNodeEditor
	{
		internal static ErrorSummary FreeComponent(object value)
		{
			return (ErrorSummary)value;
		}
	}
}
