/*
 * Holds the login request, made of device id, login and password. Validators require all three to
 * be non-null, the device id to be exactly 32 characters, the login 1 to 129 characters and the
 * password 1 to 128. Instances compare by value over the three strings, and the hash code uses the
 * same fields, so equal objects always hash alike.
 */
using System;
using System.Runtime.Serialization;
using Microsoft.Practices.EnterpriseLibrary.Validation;
using Microsoft.Practices.EnterpriseLibrary.Validation.Validators;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Информация для логина пользователя
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class LoginInfoDto
    {
        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        public LoginInfoDto()
        {

        }

        /// <summary>
        /// Device Id
        /// </summary> 
        [DataMember(Name = "deviceId", Order = 1)]
        [NotNullValidator]        
        [StringLengthValidator(32, 32)]
        public string DeviceId { get; set; }
      
        /// <summary>
        /// Номер счета/Логин
        /// </summary>
        [DataMember(Name = "login", Order = 2)]
        [NotNullValidator]
        [StringLengthValidator(1, 129)]
        public string Login { get; set; }

        /// <summary>
        /// Пароль
        /// </summary>
        [DataMember(Name = "password", Order = 3)]
        [NotNullValidator]
        [StringLengthValidator(1, 128)]
        public string Password { get; set; }

        #region Equals, HashCode

        /// <summary>
        /// This is reached only from the public override after the type check, so other is never
        /// null here; strings compare ordinally, and two nulls count as equal.
        /// </summary>
        private bool Equals(LoginInfoDto other)
        {
            return string.Equals(Login, other.Login) &&
                   string.Equals(Password, other.Password) &&
                   DeviceId == other.DeviceId;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;
            if (ReferenceEquals(this, obj))
                return true;
            // An exact type match is required, so instances of any other type are never equal.
            if (obj.GetType() != typeof(LoginInfoDto))
                return false;
            return Equals((LoginInfoDto)obj);
        }

        public override int GetHashCode()
        {
            // Overflow from multiplying by 397 wraps silently instead of throwing.
            unchecked
            {
                // A null field adds 0, so a fully empty object hashes to 0.
                int result = DeviceId != null ? DeviceId.GetHashCode() : 0;
                result = (result * 397) ^ (Login != null ? Login.GetHashCode() : 0);
                result = (result * 397) ^ (Password != null ? Password.GetHashCode() : 0);
                return result;
            }
        }

        #endregion
    }
}
