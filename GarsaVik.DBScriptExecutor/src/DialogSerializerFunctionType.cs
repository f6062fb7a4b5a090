/*
 * Supplies interned text looked up by offset in a byte table that is read once from an embedded
 * resource. The static constructor decodes the resource name from Base64 UTF-8, opens the resource
 * stream and passes it to GroupLoaderFunctionType.SearchStream, which returns the table bytes.
 * FreeDatabase reads a length prefix at the requested offset and turns the bytes after it into
 * UTF-16 text. The executor classes call it with fixed offsets to get their query and message
 * texts.
 */
using System;
using System.Text;
using System.IO;

namespace GarsaVik.DBScriptExecutor
{
    internal sealed class DialogSerializerFunctionType
    {
        static readonly internal byte[] versionList;

        static DialogSerializerFunctionType()
        {
            // The table is filled only when still null, so the resource is read a single time for
            // the type.
            if (DialogSerializerFunctionType.versionList == null)
            {
                string resourceName = "SVByby5EQlNjcmlwdEV4ZWN1dG9yJA==";
                byte[] nameBytes = System.Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);

                System.IO.Stream resourceStream = System.Reflection.Assembly.GetExecutingAssembly()
                                  .GetManifestResourceStream(resourceName);

                DialogSerializerFunctionType.versionList =
                    GroupLoaderFunctionType.SearchStream(0x61, resourceStream);
            }
        }

        public DialogSerializerFunctionType()
        {
        }

        /// <summary>
        /// Decodes a string from the string table.
        /// </summary>
        /// <param name="offset">The offset of the entry in the table.</param>
        /// <returns>The decoded text.</returns>
        internal static string FreeDatabase(int offset)
        {
            int length = 0;

            // A clear high bit marks a one-byte prefix, so lengths 0 to 127 cost a single byte.
            if (0 == (DialogSerializerFunctionType.versionList[offset] & 0x80))
            {
                length = (int)DialogSerializerFunctionType.versionList[offset];
                offset += 1;
            }
            else if (0 == (DialogSerializerFunctionType.versionList[offset] & 0x40))
            {
                // Prefix 10xxxxxx: the low 14 bits spread over two bytes give the length. For
                // bytes 0x81 0x04 the length is (0x01 << 8) | 0x04 = 260.
                length = (DialogSerializerFunctionType.versionList[offset] & ~0x80) << 8;
                length |= DialogSerializerFunctionType.versionList[offset + 1];
                offset += 2;
            }
            else
            {
                // Prefix 11xxxxxx: the low 30 bits spread over four bytes give the length.
                length = (DialogSerializerFunctionType.versionList[offset] & ~0xc0) << 24;
                length |= DialogSerializerFunctionType.versionList[offset + 1] << 16;
                length |= DialogSerializerFunctionType.versionList[offset + 2] << 8;
                length |= DialogSerializerFunctionType.versionList[offset + 3];
                offset += 4;
            }

            // Length counts bytes, not characters, because Encoding.Unicode uses two bytes per
            // char, so 260 bytes yield 130 characters. A zero length returns the empty string
            // without reading further.
            if (1 > length) return string.Empty;

            string text = 
                System.Text.Encoding.Unicode.GetString(DialogSerializerFunctionType.versionList, offset, length);

            // Interning lets repeated lookups of the same entry share one string instance.
            return string.Intern(text);
        }
    }
}
