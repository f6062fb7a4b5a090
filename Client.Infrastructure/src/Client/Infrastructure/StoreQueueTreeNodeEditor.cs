/*
 * Returns the runtime type handle of NotificationBalanceDTO; Type.GetTypeFromHandle turns the
 * handle back into a Type.
 */
using System;
using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class StoreQueueTreeNodeEditor
	{
		internal static RuntimeTypeHandle FreeComponent()
		{
			return typeof(NotificationBalanceDTO).TypeHandle;
		}
	}
}
