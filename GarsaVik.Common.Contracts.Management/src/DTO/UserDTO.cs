/*
 * Data contract for a user's profile: name parts, login, contact details, street address, passport
 * data and an optional city. IRestrictedUserManagement.CreateUser takes it and returns it.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.Common.Contracts.Client.Global;

namespace GarsaVik.Common.Contracts.Management.DTO
{
    /// <summary>
    /// IsReference keeps object identity, so one instance sent twice in a message arrives as one
    /// object.
    /// </summary>
    [DataContract(IsReference = true)]
    [System.Diagnostics.DebuggerDisplay("{ID}")]
    public class UserDTO : IDbEntity, IEditable
    {
        /// <summary>
        /// Timestamp also has a public setter here; this constructor matches the pattern of the
        /// other DTOs.
        /// </summary>
        public UserDTO(Byte[] timestamp)
        {
            Timestamp = timestamp;
        }
        public UserDTO() { }

        [DataMember]
        public Guid ID { get; set; }

        /// <summary>
        /// Nullable, so null means the user has no city.
        /// </summary>
        [DataMember]
        public Guid? CityID { get; set; }

        [DataMember]
        public string FirstName { get; set; }

        [DataMember]
        public string SecondName { get; set; }

        [DataMember]
        public string LastName { get; set; }

        /// <summary>
        /// Nullable, so an unknown birth date is null rather than DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? Birthdate { get; set; }

        [DataMember]
        public string LoginName { get; set; }

        [DataMember]
        public string EMail { get; set; }

        [DataMember]
        public string Skype { get; set; }

        [DataMember]
        public string PhoneNumber { get; set; }

        [DataMember]
        public string StreetAddress { get; set; }

        [DataMember]
        public string PostalIndex { get; set; }

        [DataMember]
        public string PassportNumber { get; set; }

        [DataMember]
        public string PassportIssue { get; set; }

        /// <summary>
        /// Nullable for the same reason as Birthdate.
        /// </summary>
        [DataMember]
        public DateTime? PassportIssueDate { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }
    }
}
