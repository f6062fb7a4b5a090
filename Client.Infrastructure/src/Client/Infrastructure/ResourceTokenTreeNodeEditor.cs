/*
 * Keeps one static System.Threading.Timer slot; it stays null until some code assigns it.
 */
using System.Threading;

namespace Client.Infrastructure
{
	internal sealed class ResourceTokenTreeNodeEditor
	{
		internal static Timer versionList;
	}
}
