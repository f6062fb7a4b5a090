/*
 * Tries an as cast to X509CertificateClaimSet and returns null for null or any other type, unlike
 * the throwing cast in SolutionManagerClientScope.
 */
using System.IdentityModel.Claims;
using System.Reflection.Emit;

namespace Common.Tools
{
    internal sealed class TextFileSiteClientScope
    {
        internal static System.IdentityModel.Claims.X509CertificateClaimSet FreeComponent(object versionList)
        {
            return versionList as X509CertificateClaimSet;
        }
    }
}
