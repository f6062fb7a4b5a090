/*
 * Data contract recording a data provider by its type name; ServiceManagerPageDTO refers to it
 * through DataProviderID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    [DataContract(IsReference = true)]
    [System.Diagnostics.DebuggerDisplay("{Typename}")]
    public class ServiceManagerDataProviderDTO : IDbEntity, IEditable
    {
        public ServiceManagerDataProviderDTO()
        {
        }

        public ServiceManagerDataProviderDTO(Byte[] timestamp)
        {
            Timestamp = timestamp;
        }

        [DataMember]
        public Byte[] Timestamp { get; private set; }

        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Held as a plain string; this class neither resolves nor checks it.
        /// </summary>
        [DataMember]
        public String Typename { get; set; }

        /// <summary>
        /// Timestamp is a Byte[], so the output shows System.Byte[] instead of its bytes.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Timestamp: {0}, ID: {1}, Typename: {2}",
                                Timestamp, ID, Typename);
        }
    }
}
