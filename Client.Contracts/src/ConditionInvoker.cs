namespace Client.Contracts {
    internal sealed class ConditionInvoker {
        internal static System.Security.Cryptography.DESCryptoServiceProvider FreeDatabase()
        {
            throw new System.NotSupportedException();
        }
    }
}
