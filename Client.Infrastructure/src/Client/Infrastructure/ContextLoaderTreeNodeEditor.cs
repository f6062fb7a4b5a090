/*
 * Decodes length-prefixed UTF-16 strings from a byte table and returns each one interned. The
 * static constructor loads the table from an embedded assembly resource before FreeDatabase can
 * run. Callers pass the offset where a string's length prefix starts.
 */
namespace Client.Infrastructure
{
    using System;
    using System.Text;
    internal sealed class ContextLoaderTreeNodeEditor {
        /// <summary>
        /// Byte table read by FreeDatabase; each entry is a length prefix followed by that many
        /// bytes of text.
        /// </summary>
        internal static readonly byte[] versionList;
        internal static string FreeDatabase(int versionList) {
            int previousOutput = 0;
            // High bit clear means a one-byte prefix, e.g. 0x0A gives 10 bytes (5 characters)
            // starting at the next byte.
            if ((ContextLoaderTreeNodeEditor.versionList[versionList] & 128) == 0) {
                previousOutput = ContextLoaderTreeNodeEditor.versionList[versionList];
                versionList++;
            } else if ((ContextLoaderTreeNodeEditor.versionList[versionList] & "@"[0]) == 0) {
                // Bit pattern 10 means a two-byte prefix with 14 length bits, e.g. 0x81 0x00 gives
                // 256 bytes.
                previousOutput = (ContextLoaderTreeNodeEditor.versionList[versionList] & (~128)) << 8;
                previousOutput |= ContextLoaderTreeNodeEditor.versionList[versionList + 1];
                versionList += 2;
            } else {
                // Both top bits set means a four-byte prefix with 30 length bits.
                previousOutput = (ContextLoaderTreeNodeEditor.versionList[versionList] & (~192)) << 24;
                previousOutput |= ContextLoaderTreeNodeEditor.versionList[versionList + 1] << 16;
                previousOutput |= ContextLoaderTreeNodeEditor.versionList[versionList + 2] << 8;
                previousOutput |= ContextLoaderTreeNodeEditor.versionList[versionList + 3];
                versionList += 4;
            }
            if (previousOutput < 1) {
                return String.Empty;
            }
            // The length counts bytes, not characters, because Encoding.Unicode is UTF-16.
            string message = Encoding.Unicode.GetString(ContextLoaderTreeNodeEditor.versionList, versionList, previousOutput);
            return String.Intern(message);
        }
        static ContextLoaderTreeNodeEditor() {
            if (ContextLoaderTreeNodeEditor.versionList == null) {
                string resourceName = "Q2xpZW50LkluZnJhc3RydWN0dXJlJA==";
                var nameBytes = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                // The resource name is Base64-decoded as UTF-8 before the lookup.
                System.IO.Stream stream = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                ContextLoaderTreeNodeEditor.versionList = ToolboxTableTreeNodeEditor.SearchStream(97L, stream);
            }
        }
    }
}
