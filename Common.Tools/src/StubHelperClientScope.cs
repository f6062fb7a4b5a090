/*
 * Static forwarding helpers. Each method passes its arguments unchanged to exactly one other
 * helper and returns that helper's result where there is one. This gives callers string and
 * certificate operations through extension-method syntax, plus a binding and a parameterless call.
 */
namespace Common.Tools
{
    using System.Security.Cryptography.X509Certificates;
    using System.ServiceModel;
    using GarsaVik.Common.Contracts.Client;
    using GarsaVik.Common.Contracts.Client.Global;
    using Proxy.Api;
    using GarsaVik.Common.Tools.WCF;

    public static class StubHelperClientScope
    {
        public static string FreeComponent(this string uri)
        {
            return GroupClientScope.StreamProcess(uri);
        }

        public static void FreeDatabase()
        {
            LineClientScope.DirectoryProject();
        }

        public static X509Certificate2 ClearSymbol(this string endpointName, ClientType clientType)
        {
            return ScopeClientScope.CurrencyClient(endpointName, clientType);
        }

        public static void SortProcess(NetTcpBinding binding)
        {
            DocumentLoaderClientScope.NamespaceAction(binding);
        }
    }
}
