namespace Common.Tools
{
    internal sealed class ScopeClientScope
    {
        /// <summary>
        /// Nothing in the product or the framework gives a certificate from an endpoint name and a
        /// client type (the free-access contract's GetCertificate returns nothing), and nothing calls
        /// the helper that forwards here.
        /// </summary>
        internal static System.Security.Cryptography.X509Certificates.X509Certificate2 CurrencyClient(string versionList, GarsaVik.Common.Contracts.Client.Global.ClientType previousOutput)
        {
            throw new System.NotSupportedException();
        }
    }
}
