/*
 * Casts an object to OnNewAlertEventHandler; a value of a mismatched type throws
 * InvalidCastException.
 */
using Proxy.Api.Ouotes;

namespace Client.Infrastructure {
	internal sealed class TextFileCollectionTreeNodeEditor
	{
		internal static OnNewAlertEventHandler FreeComponent(object value)
		{
			return (OnNewAlertEventHandler)value;
		}
	}
}
