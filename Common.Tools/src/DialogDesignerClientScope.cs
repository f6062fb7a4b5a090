/*
 * Small string helpers. FreeComponent cuts out the text between version=" and the next quote,
 * FreeDatabase joins two non-empty strings, and ClearSymbol writes a Guid's bytes as hex.
 */
using System;

namespace Common.Tools
{
    public static class DialogDesignerClientScope
    {
        /// <summary>
        /// version="5.0.1.27202" sha256="f4fe8a375f6d024a2f5d3e178bed75714227ee2c06cf89d9be9fb4e53c524498"
        /// 从散列值中提取版本号。
        /// </summary>
        /// <param name="hex">散列值。</param>
        /// <returns>版本号。</returns>
        public static string FreeComponent(string hex) {
            if (string.IsNullOrEmpty(hex)) {
                throw new ArgumentNullException("hex");
            }

            // Example: for hex = a version="1.2" b, the marker starts at 2, so start = 11; the
            // next quote after index 12 is at 14, and the result is the three characters 1.2.
            int start = hex.IndexOf("version=\"") + "version=\"".Length;
            int end = hex.IndexOf("\"", start + 1);

            string version = hex.Substring(start, end - start);
            return version;
        }

        /// <summary>
        /// 按格式组合散列值与制品名称。
        /// </summary>
        /// <param name="hex">散列值。</param>
        /// <param name="name">制品名称。</param>
        public static string FreeDatabase(string hex, string name) {
            if (string.IsNullOrEmpty(hex)) {
                throw new ArgumentNullException("hex");
            }

            if (string.IsNullOrEmpty(name)) {
                throw new ArgumentNullException("name");
            }

            return string.Format("{0}{1}", hex, name);
        }

        /// <summary>
        /// 将GUID转换为十六进制字符串。
        /// </summary>
        /// <param name="guid">要转换的GUID。</param>
        public static string ClearSymbol(this Guid guid)
        {
            // ToByteArray stores the first three Guid fields little-endian, so the byte order
            // differs from Guid.ToString; BitConverter.ToString then writes 16 uppercase pairs
            // joined by dashes, 47 characters in all.
            byte[] bytes = guid.ToByteArray();

            string hex = BitConverter.ToString(bytes);
            return hex;
        }
    }
}
