/*
 * Serves interned strings from a byte table that the static constructor reads once from a manifest
 * resource of the executing assembly, passing it through PcitureProviderClientScope.SearchStream.
 * Callers pass a byte offset into that table. Each entry is a length prefix followed by that many
 * bytes of UTF-16 text.
 */
using System;
using System.IO;

namespace Common.UI {
   internal sealed class ControlOptionsClientScope {
      static ControlOptionsClientScope() {
         if(Equals(ControlOptionsClientScope.versionList, null)) {
            // The resource name is stored Base64-encoded and is decoded as UTF-8 before the
            // lookup.
            string name = "Q29tbW9uLlVJJA==";
            Byte[] nameBytes = Convert.FromBase64String(name);
            name=System.Text.Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
            Stream stream = System.Reflection.Assembly.GetExecutingAssembly()
                                                      .GetManifestResourceStream(name);
            ControlOptionsClientScope.versionList = PcitureProviderClientScope.SearchStream(97, stream);
         }
      }

      internal static readonly Byte[] versionList;

      /// <summary>
      /// The top bits of the first byte choose a prefix of one, two or four bytes. For example,
      /// 0x05 gives length 5 and skips one byte, and 0x81 0x02 gives (0x01 &lt;&lt; 8) | 0x02 = 258
      /// and skips two. A first byte with both top bits set uses its low six bits plus the next
      /// three bytes. The length counts bytes, so 258 yields 129 characters.
      /// </summary>
      internal static String FreeDatabase(int offset) {
         int length = 0;
         if((ControlOptionsClientScope.versionList[offset] & 0x80) == 0) {
            length = ControlOptionsClientScope.versionList[offset];
            offset++ ;
         } else if((ControlOptionsClientScope.versionList[offset] & 0x40) == 0) {
            length = (ControlOptionsClientScope.versionList[offset] & ~0x80) << 8;
            length|=ControlOptionsClientScope.versionList[offset + 1];
            offset+=2;
         } else {
            length = (ControlOptionsClientScope.versionList[offset] & ~0xc0) << 24;
            length|=ControlOptionsClientScope.versionList[offset + 1] << 16;
            length|=ControlOptionsClientScope.versionList[offset + 2] << 8;
            length|=ControlOptionsClientScope.versionList[offset + 3];
            offset+=4;
         }
         // A zero length returns String.Empty without reading any text bytes.
         if(length < 1) {
            return String.Empty;
         }
         String text = System.Text.Encoding.Unicode.GetString(ControlOptionsClientScope.versionList,
                                                              offset,
                                                              length);
         // Interning makes repeated lookups of the same text return one shared instance.
         return String.Intern(text);
      }
   }
}
