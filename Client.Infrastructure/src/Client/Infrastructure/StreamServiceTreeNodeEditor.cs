/*
 * Returns the runtime type handle of InstrumentIdentificators; Type.GetTypeFromHandle turns the
 * handle back into a Type.
 */
using System;
using Proxy.Api.Common;

namespace Client.Infrastructure {
	internal sealed class StreamServiceTreeNodeEditor
	{
		internal static RuntimeTypeHandle FreeComponent()
		{
			return typeof(InstrumentIdentificators).TypeHandle;
		}
	}
}
