using System;
using System.Security.Cryptography;
using System.Text;

namespace ReportsCollector.ReportInfo.MD5HashService
{
    /// <summary>
    /// MD5 hashes as lower-case hex strings.
    /// </summary>
    public static class Md5HashService
    {
        /// <summary>
        /// Hash of the text's UTF-8 bytes
        /// </summary>
        public static string CreateMd5Hash(string input)
        {
            return GetZipFileCrc(Encoding.UTF8.GetBytes(input));
        }

        /// <summary>
        /// Checksum of the archive bytes
        /// </summary>
        public static string GetZipFileCrc(byte[] file)
        {
            using (var md5 = MD5.Create())
            {
                return BitConverter.ToString(md5.ComputeHash(file)).Replace("-", "").ToLowerInvariant();
            }
        }
    }
}
