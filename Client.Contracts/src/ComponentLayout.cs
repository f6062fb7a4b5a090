namespace Client.Contracts
{
    using System;
    using System.Reflection;
    using System.Text;
    using System.IO;

    internal sealed class ComponentLayout
    {
        internal static readonly byte[] version = null;

        static ComponentLayout()
        {
            if (version == null)
            {
                String stringStreamName = "Q2xpZW50LkNvbnRyYWN0cyQ=";
                byte[] strBuffer = Convert.FromBase64String(stringStreamName);
                stringStreamName = Encoding.UTF8.GetString(strBuffer, 0, strBuffer.Length);
                Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(stringStreamName);
                version = Device.SearchStream(97L, s);
            }
        }

        internal static String FreeDatabase(int pos)
        {
            //
            // Deserializes a string from the specified offset.
            // Size prefix is a variable-length big-endian unsigned integer.
            //
            int length = 0;

            if ((version[pos] & 0x80) == 0)
            {
                length = version[pos];
                pos++;
            }
            else if ((version[pos] & 0x40) == 0)
            {
                length = (version[pos] & ~0x80) << 8;
                length |= version[pos + 1];
                pos += 2;
            }
            else
            {
                length = (version[pos] & ~0xC0) << 24;
                length |= version[pos + 1] << 16;
                length |= version[pos + 2] << 8;
                length |= version[pos + 3];
                pos += 4;
            }

            if (length < 1)
                return String.Empty;
            else
            {
                String result = Encoding.Unicode.GetString(version, pos, length);
                return String.Intern(result);
            }
        }
    }
}
