/*
 * Data contract for an accounts group sent over WCF, linked to an optional pos processor by
 * PosProcessorID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Management.DTO.AccountsGroups
{
    [DataContract]
    public class AccountsGroupDTO : IDbEntity, IEditable
    {
        [DataMember]
        public Guid ID { get; set; }
        /// <summary>
        /// Private setter: only deserialization fills it, so clients echo back the value they
        /// received.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; private set; }
        [DataMember]
        public String Name { get; set; }
        [DataMember]
        public Boolean IsReal { get; set; }
        [DataMember]
        public Guid? PosProcessorID { get; set; }
    }
}
