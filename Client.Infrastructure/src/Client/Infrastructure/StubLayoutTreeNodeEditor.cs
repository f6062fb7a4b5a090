/*
 * Returns the runtime type handle of the ErrorCode enum in Proxy.Api.Common.
 */
using System;
using Proxy.Api.Common;

namespace Client.Infrastructure
{
	internal sealed class StubLayoutTreeNodeEditor
	{
		internal static RuntimeTypeHandle FreeComponent()
		{
			return typeof(ErrorCode).TypeHandle;
		}
	}
}
