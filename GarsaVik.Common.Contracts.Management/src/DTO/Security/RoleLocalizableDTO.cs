/*
 * Data contract for a role's name and description in one culture, pointing back to the role by
 * RoleID. A role can have several of these, told apart by CultureID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    [DataContract(IsReference = true)]
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class RoleLocalizableDTO : IDbEntity, IEditable
    {
        
        public RoleLocalizableDTO(Byte[] timestamp)
        {
            Timestamp = timestamp;
        }
        public RoleLocalizableDTO() { }

        [DataMember]
        public Guid ID { get; set; }
        [DataMember]
        public Byte[] Timestamp { get; private set; }
        [DataMember]
        public Guid RoleID { get; set; }
        /// <summary>
        /// An Int32 culture identifier, not a culture name string.
        /// </summary>
        [DataMember]
        public Int32 CultureID { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Lists every data member except Timestamp.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Role localization. ID '{0}', RoleID '{1}' CultureID '{2}' Name '{3}' Description '{4}'",
                                ID, RoleID, CultureID, Name, Description);
        }
    }
}
