/*
 * Resets the caller's EtalonKey variable to its default value through the reference.
 */
using Proxy.Api.Ouotes.Enum;

namespace Client.Infrastructure
{
	internal sealed class SolutionInfoTreeNodeEditor
	{
		internal static void FreeComponent(ref EtalonKey value)
		{
			value = default(EtalonKey);
		}
	}
}
