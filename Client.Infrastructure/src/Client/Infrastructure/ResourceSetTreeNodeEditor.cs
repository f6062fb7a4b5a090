/*
 * Keeps one static FileInfo slot for the assembly; it stays null until some code assigns it.
 */
using System.IO;

namespace Client.Infrastructure {
	internal sealed class ResourceSetTreeNodeEditor
	{
		internal static FileInfo versionList;
	}
}
