/*
 * Returns the runtime type handle of NotificationPositionsDTO without needing any instance of it.
 */
using System;
using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class XmlFileScopeTreeNodeEditor
	{
		internal static RuntimeTypeHandle FreeComponent()
		{
			return typeof(NotificationPositionsDTO).TypeHandle;
		}
	}
}
