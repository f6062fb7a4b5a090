/*
 * Allocates an OrderOutputDTO array of the given length; a negative length throws
 * OverflowException.
 */
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

namespace Client.Infrastructure
{
	internal sealed class PluginEventArgsTreeNodeEditor
	{
		internal static OrderOutputDTO[] FreeComponent(int length)
		{
			return new OrderOutputDTO[length];
		}
	}
}
