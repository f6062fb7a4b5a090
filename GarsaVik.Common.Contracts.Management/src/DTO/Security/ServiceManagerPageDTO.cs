/*
 * Data contract for a service manager page: its name, the data provider it uses through
 * DataProviderID, and an OrderNumber.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    [DataContract(IsReference = true)]
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class ServiceManagerPageDTO : IDbEntity, IEditable
    {
        /// <summary>
        /// Sets the otherwise private Timestamp.
        /// </summary>
        public ServiceManagerPageDTO(Byte[] timestamp) 
        {
            Timestamp = timestamp;
        }
        public ServiceManagerPageDTO() { }
        [DataMember]
        public Byte[] Timestamp { get; private set; }

        [DataMember]
        public Guid ID { get; set; }
        
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid DataProviderID { get; set; }

        /// <summary>
        /// A plain int with no range check here; it is 0 when unset.
        /// </summary>
        [DataMember]
        public int OrderNumber { get; set; }

        /// <summary>
        /// Timestamp prints as System.Byte[], not its contents.
        /// </summary>
        public override string ToString()
        {
            return String.Format("Timestamp: {0}, ID: {1}, Name: {2}, DataProviderID: {3}, OrderNumber: {4}",
                                Timestamp, ID, Name, DataProviderID, OrderNumber);
        }
    }
}
