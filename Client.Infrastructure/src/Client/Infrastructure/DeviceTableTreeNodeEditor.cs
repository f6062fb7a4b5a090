/*
 * Keeps one static MemoryStream slot for the assembly; it stays null until some code assigns it.
 */
using System.IO;

namespace Client.Infrastructure
{
	internal sealed class DeviceTableTreeNodeEditor
	{
		internal static MemoryStream versionList;
	}
}
