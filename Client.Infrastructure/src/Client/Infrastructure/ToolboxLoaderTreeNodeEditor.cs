/*
 * Returns the length of a PositionOutputDTO array as nuint, so three items give 3; a null array
 * throws NullReferenceException.
 */
using System;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

namespace Client.Infrastructure
{
	internal sealed class ToolboxLoaderTreeNodeEditor
	{
		internal static nuint FreeComponent(PositionOutputDTO[] items)
		{
			return (nuint)items.Length;
		}
	}
}
