/*
 * Extension methods that write and read typed message headers by name, all under one shared
 * namespace.
 */
using System.ServiceModel.Channels;

namespace GarsaVik.Common.Contracts.Client.Global
{
    public static class KnownHeaders
    {
        /// <summary>
        /// Both helpers pass this namespace, so a header is found only under the same name and
        /// namespace it was added with.
        /// </summary>
        public const string Namespace = "";
        public const string Version = "CfgVer";
        public const string ClientLocale = "ClientLocale";
        public const string LoginInfo = "LoginInfo";
        public const string SessionID = "TRSSessionID";
        public const string AccountVersion = "ActVer";

        public static void AddKnownHeader<T>(this Message msg, string name, T value)
        {
            var header = MessageHeader.CreateHeader(name, Namespace, value);
            msg.Headers.Add(header);
        }

        public static bool FindKnownHeader<T>(this Message msg, string name, out T value)
        {
            var id = msg.Headers.FindHeader(name, Namespace);
            // A negative index means no match, so value gets T's default and the method returns
            // false.
            if (id < 0)
            {
                value = default(T);
                return false;
            }

            value = msg.Headers.GetHeader<T>(id);
            return true;
        }
    }
}
