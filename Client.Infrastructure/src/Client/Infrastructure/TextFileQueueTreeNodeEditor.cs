/*
 * Returns the runtime type handle of NotificationUpdateDTO; Type.GetTypeFromHandle turns the
 * handle back into a Type.
 */
using System;
using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class TextFileQueueTreeNodeEditor
	{
		internal static RuntimeTypeHandle FreeComponent()
		{
			return typeof(NotificationUpdateDTO).TypeHandle;
		}
	}
}
