/*
 * Loads a byte table from an embedded resource once, in the static constructor, and returns
 * length-prefixed UTF-16 strings from it by byte offset. The resource name is stored as a Base64
 * literal and turned into UTF-8 text. The stream goes to a helper that produces the table.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;

namespace Client.UIX
{
  internal sealed class MemoryTreeTreeNodeEditor
  {
    internal static readonly byte[] StringTable;

    static MemoryTreeTreeNodeEditor()
    {
      if (StringTable == null) {
        string resourceName = @"Q2xpZW50LlVJWCQ=";
        byte[] nameBytes = System.Convert.FromBase64String(resourceName);
        resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
        System.IO.Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
        StringTable =
          SolutionAttributeTreeNodeEditor.SearchStream(97L, stream);
      }
    }

    /// <summary>
    /// The first byte sets the prefix size. If the top bit is clear, the byte itself is the length
    /// (0 to 127). If the top bits are 10, the length has 14 bits over two bytes: 0x81 0x02 gives
    /// 258. If they are 11, the length has 30 bits over four bytes. The length counts bytes, so 258
    /// means 129 characters.
    /// </summary>
    internal static string FreeDatabase(int offset)
    {
      int length = 0;
      if ((MemoryTreeTreeNodeEditor.StringTable[offset] & 0x80) == 0) {
        length = MemoryTreeTreeNodeEditor.StringTable[offset];
        offset++;
      }
      else if ((MemoryTreeTreeNodeEditor.StringTable[offset] & 0x40) == 0) {
        length = (MemoryTreeTreeNodeEditor.StringTable[offset] & ~0x80) << 8;
        length |= MemoryTreeTreeNodeEditor.StringTable[offset + 1];
        offset += 2;
      }
      else {
        length = (MemoryTreeTreeNodeEditor.StringTable[offset] & ~0xc0) << 24;
        length |= MemoryTreeTreeNodeEditor.StringTable[offset + 1] << 16;
        length |= MemoryTreeTreeNodeEditor.StringTable[offset + 2] << 8;
        length |= MemoryTreeTreeNodeEditor.StringTable[offset + 3];
        offset += 4;
      }

      // A zero length returns string.Empty. An offset or length past the table's end throws.
      if (length > 0) {
        var value = System.Text.Encoding.Unicode.GetString(
          MemoryTreeTreeNodeEditor.StringTable, offset, length);
        // Interning makes repeated lookups of one offset return a single shared instance.
        return System.String.Intern(value);
      }
      else {
        return string.Empty;
      }
    }
  }
}
