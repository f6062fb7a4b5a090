/*
 * Carries the device id, login and password taken by the Login and LoginExt operations. Enterprise
 * Library validators require all three to be non-null, the device id to be exactly 32 characters,
 * the login 1 to 129 and the password 1 to 128. Equality and hashing cover all three values, so
 * equal credentials compare equal.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Объект содержащий данные для входа подключения
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class LoginInfoDto
    {
        /// <summary>
        /// ID устройства
        /// </summary>
        [NotNullValidator]
        [StringLengthValidator(32, 32)]
        [DataMember(Order = 1, Name = "deviceId")]
        public string DeviceId { get; set; }

        /// <summary>
        /// Логин пользователя
        /// </summary>
        [NotNullValidator]
        [StringLengthValidator(1, 129)]
        [DataMember(Order = 2, Name = "login")]
        public string Login { get; set; }

        /// <summary>
        /// Пароль пользователя (sha512 от utf8 пароля)
        /// </summary>
        [DataMember(Order = 3, Name = "password")]
        [NotNullValidator]
        [StringLengthValidator(1, 128)]
        public string Password { get; set; }

        #region Equality members

        private bool Equals(LoginInfoDto other)
        {
            // Resolves to the static object.Equals, so two nulls match and strings compare
            // ordinally.
            return Equals(Login, other.Login) && Equals(Password, other.Password) && Equals(DeviceId, other.DeviceId);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The is-test is enough because the class is sealed.
            return obj is LoginInfoDto && Equals((LoginInfoDto)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // Unchecked arithmetic lets the multiply-by-397 overflow wrap; a null field adds
                // 0, so all-null gives 0.
                var hashCode = (DeviceId != null ? DeviceId.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Login != null ? Login.GetHashCode() : 0);
                hashCode = (hashCode * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                return hashCode;
            }
        }

        #endregion
    }
}
