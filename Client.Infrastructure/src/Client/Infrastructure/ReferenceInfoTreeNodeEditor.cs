/*
 * Casts an object to NotificationAccountDTO and returns null instead of throwing when the value is
 * null or of another type.
 */
using GarsaVik.DTO;

namespace Client.Infrastructure {
	internal sealed class ReferenceInfoTreeNodeEditor
	{
		internal static NotificationAccountDTO FreeComponent(object value)
		{
			return value as NotificationAccountDTO;
		}
	}
}
