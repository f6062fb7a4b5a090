/*
 * Data contract for one access rule giving a role an AccessType on the method named by MethodID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    /// <summary>
    /// DebuggerDisplay shows role, method and access type, while ToString also adds the timestamp.
    /// </summary>
    [DataContract(IsReference = true)]
    [System.Diagnostics.DebuggerDisplay("Role '{RoleID}' Method '{MethodID}' Access {AccessType}")]
    public class MethodACLDTO : IDbEntity, IEditable
    {
        /// <summary>
        /// Timestamp is a Byte[], so string.Format writes the type name System.Byte[] instead of
        /// its bytes; the third value printed is MethodID.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Timestamp: {0}, RoleID: {1}, PageID: {2}, AccessType: {3}", 
                                Timestamp, RoleID, MethodID, AccessType);
        }

        [DataMember]
        public Guid ID { get; set; }
        [DataMember]
        public Byte[] Timestamp { get; private set; }
        [DataMember]
        public Guid RoleID { get; set; }
        [DataMember]
        public Guid MethodID { get; set; }
        [DataMember]
        public AccessType AccessType { get; set; }
    }
}
