/*
 * Turns a SecureString into readable text. The constructor copies it into unmanaged memory as a
 * Unicode string, then copies that into the managed string exposed by DecriptedString. The
 * unmanaged pointer is kept so that TestVector can zero and release that block.
 */
using NLog;
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Common.Tools
{
    /// <summary>
    /// 封装内存中的密码的对象。
    /// </summary>
    public sealed class DecryptedSecureString : DisposableResourceBase
    {
        /// <summary>
        /// 非托管内存中的字符串。
        /// </summary>
        private readonly IntPtr unmanagedStringPtr;

        private string decriptedString;

        /// <summary>
        /// 解密一个内存中的安全字符串。
        /// </summary>
        /// <param name="image">安全字符串。</param>
        public DecryptedSecureString(SecureString image) {
            // Only a fixed marker is logged here, never the value being decrypted.
            logger.Debug("INIT_SECURE_STRING_BEGIN");

            // Memory allocated here must be released with ZeroFreeGlobalAllocUnicode, which
            // TestVector does; the field is readonly, so it always points at this block.
            unmanagedStringPtr = Marshal.SecureStringToGlobalAllocUnicode(image);
            DecriptedString = Marshal.PtrToStringUni(unmanagedStringPtr);
        }

        /// <summary>
        /// 日志记录。
        /// </summary>
        private static readonly NLog.Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 返回非安全字符串中存储的值。
        /// </summary>
        public string DecriptedString
        {
            get
            {
                return decriptedString;
            }
            private set
            {
                decriptedString = value;
            }
        }

        /// <summary>
        /// 消除作用域被调用的痕迹。
        /// </summary>
        protected override void TestVector()
        {
            Marshal.ZeroFreeGlobalAllocUnicode(unmanagedStringPtr);
        }
    }
}
