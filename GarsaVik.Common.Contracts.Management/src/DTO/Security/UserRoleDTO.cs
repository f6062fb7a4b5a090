/*
 * Data contract assigning one role to one user through RoleID and UserID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    [DataContract]
    [System.Diagnostics.DebuggerDisplay("{ToString()}")]
    public class UserRoleDTO : IDbEntity, IEditable
    {
        [DataMember]
        public Guid RoleID { get; set; }
        [DataMember]
        public Guid UserID { get; set; }
        [DataMember]
        public Guid ID { get; set; }
        /// <summary>
        /// Private setter, so only deserialization fills it.
        /// </summary>
        [DataMember]
        public byte[] Timestamp { get; private set; }
        /// <summary>
        /// UserID is printed under the label AccountID, so search logs for that label.
        /// </summary>
        public override string ToString()
        {
            return String.Format("RoleID: {0}, AccountID: {1}, ID: {2}", RoleID, UserID, ID);
        }
    }
}
