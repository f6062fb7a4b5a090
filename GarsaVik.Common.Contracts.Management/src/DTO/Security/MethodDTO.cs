/*
 * Data contract for one method of a service interface, linked to its InterfaceDTO by InterfaceID
 * and targeted by MethodACLDTO.MethodID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    [DataContract]
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class MethodDTO : IDbEntity, IEditable
    {
        /// <summary>
        /// Sets the otherwise private Timestamp.
        /// </summary>
        public MethodDTO(Byte[] timestamp)
        {
            Timestamp = timestamp;
        }
        public MethodDTO() { }

        [DataMember]
        public Guid ID { get; set; }
        [DataMember]
        public Guid InterfaceID { get; set; }
        [DataMember]
        public Byte[] Timestamp { get;private set; }
        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Output begins with "Interface." like InterfaceDTO's, then the method's ID, Name and
        /// InterfaceID.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Interface. ID '{0}' Name '{1}' InterfaceID '{2}'",
                                ID, Name, InterfaceID);
        }
    }
}
