/*
 * Data contract for a service manager page's caption and category in one culture, tied to the page
 * by ServiceManagerPageID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    /// <summary>
    /// Not marked IsReference, unlike the page DTO, so a repeated instance in one message is
    /// serialized again as a separate copy.
    /// </summary>
    [DataContract]
    [System.Diagnostics.DebuggerDisplay("{Caption}")]
    public class ServiceManagerPageLocalizationDTO : IDbEntity, IEditable
    {
        public ServiceManagerPageLocalizationDTO(Byte[] timestamp) 
        {
            Timestamp = timestamp;
        }
        public ServiceManagerPageLocalizationDTO() { }
        [DataMember]
        public Guid ID { get; set; }
        /// <summary>
        /// Public setter, so the timestamp constructor is only one of two ways to fill it.
        /// </summary>
        [DataMember]
        public Byte[] Timestamp { get; set; }
        [DataMember]
        public Int32 CultureID { get; set; }
        [DataMember]
        public Guid ServiceManagerPageID { get; set; }
        [DataMember]
        public String Caption { get; set; }
        [DataMember]
        public String Category { get; set; }

        /// <summary>
        /// ID is left out, and Timestamp prints as System.Byte[].
        /// </summary>
        public override string ToString()
        {
            return String.Format("Timestamp: {0}, CultureID: {1}, ServiceManagerPageID: {2}, Caption: {3}, Category: {4}",
                                Timestamp, CultureID, ServiceManagerPageID, Caption, Category);
        }
    }
}
