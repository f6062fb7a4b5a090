using System;
using System.Net;

namespace Client.Infrastructure
{
	internal sealed class ControlContextTreeNodeEditor
	{
		internal static WebException FreeComponent(Exception value)
		{
			// Returns null when value is not a WebException.
			return value as WebException;
		}
	}
}
