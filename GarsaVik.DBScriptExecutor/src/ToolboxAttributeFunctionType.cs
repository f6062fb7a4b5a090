/*
 * Wraps a memory stream in a StreamReader that reads UTF-8 unless the stream starts with a byte
 * order mark, which sets the encoding.
 */
namespace GarsaVik.DBScriptExecutor
{
    internal sealed class ToolboxAttributeFunctionType
    {

		internal static readonly ToolboxAttributeFunctionType versionList;

		

        internal static System.IO.StreamReader FreeDatabase(System.IO.MemoryStream versionList)
        {
            // Disposing the returned reader also closes the memory stream passed in.
            return new System.IO.StreamReader(versionList);
        }
    }
}
