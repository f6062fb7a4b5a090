/*
 * Data contract for one access rule giving a role an AccessType on the service manager page named
 * by ServiceManagerPageID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    /// <summary>
    /// Evaluates ToString(), so the debugger shows the same text as any log that formats the
    /// object.
    /// </summary>
    [DataContract(IsReference = true)]
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class ServiceManagerPageACLDTO : IDbEntity, IEditable
    {
        /// <summary>
        /// Timestamp prints as System.Byte[], not its contents.
        /// </summary>
        public override string ToString()
        {
            return String.Format("ID: {0}, Timestamp: {1}, RoleID: {2}, ServiceManagerPageID: {3}, AccessType: {4}",
                                ID, Timestamp, RoleID, ServiceManagerPageID, AccessType);
        }

        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Public setter, unlike most DTOs here, so a client can assign it directly.
        /// </summary>
        [DataMember]
        public Byte[] Timestamp { get; set; }

        [DataMember]
        public Guid RoleID { get; set; }

        [DataMember]
        public Guid ServiceManagerPageID { get; set; }

        [DataMember]
        public AccessType AccessType { get; set; }
    }
}
