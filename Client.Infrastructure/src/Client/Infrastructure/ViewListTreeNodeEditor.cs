/*
 * Casts an object to NotificationSwapDTO, giving null when the value is null or of another type.
 */
using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class ViewListTreeNodeEditor
	{
		internal static NotificationSwapDTO FreeComponent(object value)
		{
			return value as NotificationSwapDTO;
		}
	}
}
