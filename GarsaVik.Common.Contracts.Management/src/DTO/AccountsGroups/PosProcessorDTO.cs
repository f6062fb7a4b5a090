/*
 * Data contract describing a pos processor: its network endpoint, state, performance figure and
 * access times, returned by GetPosProcessors.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Management.AccountsGroups;

namespace GarsaVik.Common.Contracts.Management.DTO.AccountsGroups
{
    [DataContract]
    public class PosProcessorDTO : IDbEntity, IEditable
    {
        [DataMember]
        public Guid ID { get; set; }
        [DataMember]
        public Guid InstanceID { get; set; }
        /// <summary>
        /// Private setter, so only deserialization fills it.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; private set; }
        /// <summary>
        /// Defaults to New when unset, since New is the enum's zero value.
        /// </summary>
        [DataMember]
        public PosProcessorState PosProcessorState { get; set; }
        [DataMember]
        public String IpAdress { get; set; }
        [DataMember]
        public Int32 Port { get; set; }
        [DataMember]
        public Int32 PosProcessorPerformance { get; set; }
        [DataMember]
        public Boolean IsReal { get; set; }
        /// <summary>
        /// Non-nullable, so an unset time travels as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime LastAccessTime { get; set; }
        [DataMember]
        public DateTime StartTime { get; set; }
    }
}
