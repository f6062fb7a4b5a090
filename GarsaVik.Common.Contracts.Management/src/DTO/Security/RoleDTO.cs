/*
 * Data contract for a role, holding only its ID and timestamp; per-culture names and descriptions
 * sit in RoleLocalizableDTO.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    /// <summary>
    /// The debugger shows the ID because the role carries no name field.
    /// </summary>
    [DataContract(IsReference = true)]
    [System.Diagnostics.DebuggerDisplay("{ID}")]
    public class RoleDTO : IDbEntity, IEditable
    { 
        /// <summary>
        /// Sets the otherwise private Timestamp.
        /// </summary>
        public RoleDTO(Byte[] timestamp)
        {
            Timestamp = timestamp;
        }
        public RoleDTO() { }

        [DataMember]
        public Guid ID { get; set; }
        [DataMember]
        public Byte[] Timestamp { get; private set; }

        public override string ToString()
        {
            return string.Format("Role ID '{0}'",
                                ID);
        }
    }
}
