/*
 * Casts an object to NotificationBalanceDTO, yielding null when the value is null or of any other
 * type.
 */
using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class QueueListTreeNodeEditor
	{
		internal static NotificationBalanceDTO FreeComponent(object value)
		{
			return value as NotificationBalanceDTO;
		}
	}
}
