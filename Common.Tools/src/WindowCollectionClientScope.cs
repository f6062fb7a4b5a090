/*
 * Holds a shared instance plus a helper that reads the SessionId Guid from a LoginInfoResponseDto
 * and returns it unchanged.
 */
namespace Common.Tools
{
    using System.Windows.Controls;

    using GarsaVik.Common.Contracts;

    internal sealed class WindowCollectionClientScope
    {
        // FIELDS //

        protected internal static readonly WindowCollectionClientScope versionList = new WindowCollectionClientScope();

        internal static System.Guid FreeDatabase(Proxy.Api.Login.DTO.LoginInfoResponseDto versionList)
        {
            return versionList.SessionId;
        }
    }
}
