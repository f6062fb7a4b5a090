using GarsaVik.DTO;

namespace Client.Infrastructure
{
	internal sealed class FunctionContextTreeNodeEditor
	{
		internal static NotificationBaseDTO FreeComponent(object value)
		{
			// Returns null when value is not a notification.
			return value as NotificationBaseDTO;
		}
	}
}
