/*
 * Data contract naming one service interface in the security model; MethodDTO points to it through
 * InterfaceID.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Contracts.Client.Errors;

namespace GarsaVik.Common.Contracts.Management.DTO.Security
{
    [DataContract]
    [System.Diagnostics.DebuggerDisplay("{Name}")]
    public class InterfaceDTO : IDbEntity, IEditable
    {
        /// <summary>
        /// Lets server code fill the row's timestamp, which the private setter otherwise blocks.
        /// </summary>
        public InterfaceDTO(Byte[] timestamp)
        {
            Timestamp = timestamp;
        }
        /// <summary>
        /// Leaves Timestamp null, as for an entry not yet stored.
        /// </summary>
        public InterfaceDTO() { }

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public Byte[] Timestamp { get;private set; }

        [DataMember]
        public String Name { get; set; }

        /// <summary>
        /// Shows only ID and Name; Timestamp is left out.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Interface. ID '{0}' Name '{1}'", 
                                ID, Name);
        }
    }
}
