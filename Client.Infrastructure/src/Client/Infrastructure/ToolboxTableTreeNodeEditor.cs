using System;
using System.IO;

namespace Client.Infrastructure
{
	internal sealed class ToolboxTableTreeNodeEditor
	{
		/// <summary>
		/// Unpacks a packed resource (the string table, the embedded assembly); the packed data stays
		/// hidden in this build.
		/// </summary>
		internal static byte[] SearchStream(long key, Stream stream)
		{
			throw new NotSupportedException();
		}
	}
}
