/*
 * Casts an object to LoginInfoDto, giving null when the value is null or of another type.
 */
using Proxy.Api.Login.DTO;

namespace Client.Infrastructure
{
	internal sealed class ReferenceSiteTreeNodeEditor
	{
		internal static LoginInfoDto FreeComponent(object value)
		{
			return value as LoginInfoDto;
		}
	}
}
