/*
 * Returns the runtime type handle of the ITradeService contract interface without needing any
 * instance of it.
 */
using System;
using GarsaVik.PP.Infrastructure.External.Contracts;

namespace Client.Infrastructure
{
	internal sealed class SolutionStreamTreeNodeEditor
	{
		internal static RuntimeTypeHandle FreeComponent()
		{
			return typeof(ITradeService).TypeHandle;
		}
	}
}
