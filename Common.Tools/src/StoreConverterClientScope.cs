/*
 * Loads a byte table from an embedded manifest resource in the static constructor and serves
 * strings from it by offset. The resource name is decoded from base64 text, and the stream is
 * handed to ReferenceConverterClientScope.SearchStream.
 */
namespace Common.Tools
{
    using System;
    using System.IO;
    using System.Reflection;
    using System.Text;

    internal sealed class StoreConverterClientScope
    {
        internal static readonly byte[] versionList;

        static StoreConverterClientScope()
        {
	        if (versionList == null)
	        {
			    byte[] nameBytes = Convert.FromBase64String("Q29tbW9uLlRvb2xzJA==");
                string resourceName = Encoding.UTF8.GetString(nameBytes, 0, nameBytes.Length);
                Stream resourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream(resourceName);
                StoreConverterClientScope.versionList = ReferenceConverterClientScope.SearchStream(0x61L, resourceStream);
	        }
        }

        /// <summary>
        /// The top bits of the first byte select the prefix size: with 0x80 clear, one byte gives a
        /// length of 0 to 127; with 0x80 set and 0x40 clear, two bytes give 14 bits; otherwise four
        /// bytes give 30 bits. For 0x81 followed by 0x04, the length is (0x01 &lt;&lt; 8) | 0x04 =
        /// 260.
        /// </summary>
        internal static string FreeDatabase(int offset)
        {
            int length;
            if ((StoreConverterClientScope.versionList[offset] & 0x80) == 0)
            {
                length = StoreConverterClientScope.versionList[offset];
                offset++;
            }
            else if ((StoreConverterClientScope.versionList[offset] & 0x40) == 0)
            {
                length = (StoreConverterClientScope.versionList[offset] & ~0x80) << 0x08;
                length |= StoreConverterClientScope.versionList[offset + 1];
                offset += 2;
            }
            else
            {
                length = (StoreConverterClientScope.versionList[offset] & ~0xC0) << 0x18;
                length |= StoreConverterClientScope.versionList[offset + 1] << 0x10;
                length |= StoreConverterClientScope.versionList[offset + 2] << 0x08;
                length |= StoreConverterClientScope.versionList[offset + 3];
                offset += 4;
            }

            // A zero length returns the empty string without reading any text bytes.
            if (length < 1)
            {
                return string.Empty;
            }

            // The length counts bytes of UTF-16 text, so 260 bytes give 130 characters; interning
            // returns the same string instance on every read of an offset.
            string text = Encoding.Unicode.GetString(StoreConverterClientScope.versionList, offset, length);
            return string.Intern(text);
        }
    }
}
