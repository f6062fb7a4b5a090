/*
 * Casts an object to NotificationPositionsDTO, giving null when the value is null or of another
 * type.
 */
using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class ServerTreeNodeEditor
	{
		internal static NotificationPositionsDTO FreeComponent(object value)
		{
			return value as NotificationPositionsDTO;
		}
	}
}
