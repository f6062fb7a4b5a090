/*
 * WCF contract whose operations declare no security or access faults: certificate request, client
 * version, ping and update URL lookup.
 */
using System.ServiceModel;

using GarsaVik.Common.Contracts.Client.Errors;
using GarsaVik.Common.Contracts.Client.Errors.DTO;

namespace GarsaVik.Common.Contracts.Client.Global
{
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Client.Global")]
    public interface IFreeAccessContract
    {
        /// <summary>
        /// Can fault with an out-of-range argument or with a detail holding a CommonErrorCode.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        void GetCertificate(string clientVersion, ClientType clientType);

        [OperationContract]
        string VersionClient();

        [OperationContract]
        void Ping();

        [OperationContract]
        string GetUpdateUrl(string versionToDownload);
    }
}
