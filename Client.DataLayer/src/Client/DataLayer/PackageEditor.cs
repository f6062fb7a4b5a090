/*
 * Loads a byte block once, in the static constructor, from an embedded manifest resource whose
 * name is stored in Base64, passing the stream through ContextContextTreeNodeEditor.SearchStream
 * with 97. GetString then reads length-prefixed UTF-16 strings from that block at a byte offset,
 * which is how DomainType gets its resource names and keys.
 */
using System;
using System.IO;
using System.Reflection;

namespace Client.DataLayer
{
    sealed class PackageEditor
    {
        internal static readonly byte[] data;

        static PackageEditor()
        {
            if (data == null)
            {
                string resourceName = "Q2xpZW50LkRhdGFMYXllciQ=";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                data = ContextContextTreeNodeEditor.SearchStream(97L, stream);
            }
        }

        internal static string GetString(int offset)
        {
            int length = 0;
            // High bit clear means a one-byte length in bytes, e.g. 0x0A gives 10 bytes, read as
            // five UTF-16 characters.
            if ((data[offset] & 128) == 0)
            {
                length = data[offset];
                offset++;
            }
            else if ((data[offset] & 64) == 0)
            {
                // Top bits 10 mean a two-byte length, e.g. 0x81 0x02 gives (1 << 8) | 2 = 258
                // bytes.
                length = (data[offset] & ~128) << 8;
                length |= data[offset + 1];
                offset += 2;
            }
            else
            {
                // Both top bits set means a four-byte big-endian length with those two bits masked
                // off.
                length = (data[offset] & ~192) << 24;
                length |= data[offset + 1] << 16;
                length |= data[offset + 2] << 8;
                length |= data[offset + 3];
                offset += 4;
            }
            if (length < 1)
            {
                return String.Empty;
            }
            string value = System.Text.Encoding.Unicode.GetString(data, offset, length);
            // Interning makes repeated reads of one offset return the same string instance.
            return String.Intern(value);
        }
    }
}
