using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.Global
{
    /// <summary>
    /// The login token that the client stamps on each request as the KnownHeaders.LoginInfo
    /// header; the client only passes it on and reads none of its contents.
    /// </summary>
    [DataContract(Namespace = "GarsaVik.Common.Contracts.Client.Global")]
    public sealed class LoginInfo
    {
    }
}
