namespace Common.Tools
{
    internal sealed class DocumentLoaderClientScope
    {
        internal static void NamespaceAction(System.ServiceModel.NetTcpBinding versionList)
        {
            versionList.Security.Transport.ClientCredentialType = System.ServiceModel.TcpClientCredentialType.Certificate;
        }
    }
}
