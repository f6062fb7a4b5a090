/*
 * Keeps one static OrderOutputDTO slot that any code in this assembly can share.
 */
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

namespace Client.Infrastructure
{
	internal sealed class BitmapTreeTreeNodeEditor
	{
		internal static OrderOutputDTO versionList;
	}
}
