/*
 * String key names for session, device, account, credential, IP and transaction values, plus the
 * standard User-Agent header; Ticket's key is userSessionId, which is separate from SessionId's
 * sessionId.
 */
namespace Proxy.Api.Common
{
	public static class HeadersConst
	{
		public const string Ticket = "userSessionId";

		public const string SessionId = "sessionId";

		public const string DeviceId = "deviceId";

		public const string AccountName = "accountName";

		public const string AccountPassword = "accountPassword";

		public const string Login = "login";

		public const string Password = "password";

		public const string AccountId = "accountId";

		public const string Ip = "ip";

		public const string TransactionId = "transactionId";

		public const string UserAgent = "User-Agent";
	}
}
