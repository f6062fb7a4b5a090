namespace Client.UIX
{
    internal sealed class ActivatorSiteClientScope
    {
        internal static void FreeDatabase(System.Security.Cryptography.DESCryptoServiceProvider versionList, byte[] previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
