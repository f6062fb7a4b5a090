/*
 * Keeps one static IOuotesProxyOperations reference for the assembly; it stays null until some
 * code assigns it.
 */
using Proxy.Api.Ouotes;

namespace Client.Infrastructure
{
	internal sealed class AspectDesignerTreeNodeEditor
	{
		internal static IOuotesProxyOperations versionList;
	}
}
