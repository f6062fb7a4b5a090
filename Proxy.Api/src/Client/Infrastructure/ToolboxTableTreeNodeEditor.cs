using System;
using System.IO;

namespace Client.Infrastructure {
	internal sealed class ToolboxTableTreeNodeEditor
	{
		/// <summary>
		/// Unpacks the hidden string table; the packed data stays hidden in this build.
		/// </summary>
		internal static byte[] SearchStream(long key, Stream stream)
		{
			throw new NotSupportedException();
		}
	}
}
