namespace Client.UIX
{
    internal sealed class NetworkTokenClientScope
    {
        internal static void FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList, byte[] previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
