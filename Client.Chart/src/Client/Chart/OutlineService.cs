/*
 * Loads a byte table from a manifest resource of the executing assembly, passing it through
 * SelectionList.SearchStream. It then reads length-prefixed UTF-16 strings from the table by byte
 * offset. The static constructor fills StringTable before any member is used. FreeDatabase simply
 * forwards to GetString.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text;


namespace Client.Chart
{
    internal sealed class OutlineService
    {

        internal static readonly byte[] StringTable;

        static OutlineService()
        {
            if (StringTable == null)
            {
                // The resource name is stored as Base64 text and decoded as UTF-8 before the
                // lookup.
                string resourceName = "Q2xpZW50LkNoYXJ0JA==";
                byte[] nameBytes = Convert.FromBase64String(resourceName);
                resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                StringTable = SelectionList.SearchStream(97L, stream);
            }
        }

        internal static string FreeDatabase(int version) => GetString(version);

        /// <summary>
        /// The argument is a byte offset to a length prefix of 1, 2 or 4 bytes. If the top bit is
        /// clear, the low 7 bits give the length (0x05 gives 5). Top bits 10 give 14 bits across
        /// two bytes (0x81 0x02 gives 258). Top bits 11 give 30 bits across four bytes.
        /// </summary>
        internal static string GetString(int version)
        {
            int length = 0;
            if ((StringTable[version] & 0x80) == 0)
            {
                length = StringTable[version];
                version++;
            }
            else if ((StringTable[version] & 0x40) == 0)
            {
                length = (StringTable[version] & ~0x80) << 8;
                length |= StringTable[version + 1];
                version += 2;
            }
            else
            {
                length = (StringTable[version] & ~0xc0) << 24;
                length |= StringTable[version + 1] << 16;
                length |= StringTable[version + 2] << 8;
                length |= StringTable[version + 3];
                version += 4;
            }
            
            // A zero length returns the empty string without reading any character bytes.
            if (length < 1)
                return string.Empty;
            
            // The length counts bytes, not characters, so 4 bytes decode to two UTF-16 characters.
            string s= Encoding.Unicode.GetString(StringTable, version, length);
            return string.Intern(s);
        }
    }
}
