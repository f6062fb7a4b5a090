/*
 * Carries a device's login request, with Enterprise Library validation attributes bounding each
 * string and value equality over all three fields. The validators take effect only when validation
 * is run over an instance. Equals and GetHashCode read the same three properties, so instances
 * with equal strings match in hash-based collections.
 */
using System;
using System.Runtime.Serialization;

using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace GarsaVik.DTO
{
    /// <summary>
    /// DeviceId must be exactly 32 characters, Login 1 to 129 and Password 1 to 128, and a null
    /// value fails each check.
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class LoginInfoDTO
    {
        /// <summary>
        /// Device ID
        /// Unique identificator of mobile device
        /// </summary>
        [DataMember(Name = "deviceId", Order = 1)]
        [NotNullValidator]
        [StringLengthValidator(32, 32)]
        public string DeviceId { get; set; }

        /// <summary>
        /// Login of user
        /// </summary>
        [DataMember(Name = "login", Order = 2)]
        [NotNullValidator]
        [StringLengthValidator(1, 129)]
        public string Login { get; set; }

        /// <summary>
        /// Server password
        /// </summary>
        [DataMember(Name = "password", Order = 3)]
        [NotNullValidator]
        [StringLengthValidator(1, 128)]
        public string Password { get; set; }

        private bool Equals(LoginInfoDTO other)
        {
            // Uses the static object.Equals, so two null fields count as equal and strings compare
            // by value.
            return Equals(Login, other.Login) && Equals(Password, other.Password) && Equals(DeviceId, other.DeviceId);
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is LoginInfoDTO && Equals((LoginInfoDTO)obj);
        }
        public override int GetHashCode()
        {
            unchecked
            {
                // A null field adds 0, so with all three null the hash is 0. The unchecked block
                // lets each multiply by 397 wrap on overflow instead of throwing.
                int hashCode = (DeviceId != null ? DeviceId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Login != null ? Login.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                return hashCode;
            }
        }
    }
}
