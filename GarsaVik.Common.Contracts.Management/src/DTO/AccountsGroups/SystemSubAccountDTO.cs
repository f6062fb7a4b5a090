/*
 * Data contract for a system subaccount that ties one system account to one accounts group, with
 * its balance and the system account number.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Management.DTO.AccountsGroups
{
    [DataContract]
    public class SystemSubAccountDTO : IDbEntity, IEditable
    {
        [DataMember]
        public Guid ID { get; set; }
        [DataMember]
        public byte[] Timestamp { get; private set; }
        [DataMember]
        public Guid SystemAccountID { get; set; }
        [DataMember]
        public Guid GroupID { get; set; }
        /// <summary>
        /// Decimal keeps the balance exact in base ten, unlike double.
        /// </summary>
        [DataMember]
        public Decimal SubBalance { get; set; }
        [DataMember]
        public String SystemAccountNumber { get; set; }
    }
}
