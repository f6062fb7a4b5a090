/*
 * Data contract for one authentication log record: user, account, session, device, IP address and
 * time.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    /// <summary>
    /// IsReference keeps object identity, so one instance referenced twice in a message is sent
    /// once and rebuilt as one object.
    /// </summary>
    [DataContract(IsReference = true)]
    public class AuthenticationLogDTO : IDbEntity, IEditable
    {
        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public String User { get; set; }

        [DataMember]
        public String Account { get; set; }

        [DataMember]
        public Guid IdSession { get; set; }

        [DataMember]
        public String IdDevice { get; set; }

        [DataMember]
        public String IpAdress { get; set; }

        [DataMember]
        public DateTime DateTime { get; set; }

        /// <summary>
        /// Public setter, unlike most DTOs here, so a client can assign it directly.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; set; }
    }
}
