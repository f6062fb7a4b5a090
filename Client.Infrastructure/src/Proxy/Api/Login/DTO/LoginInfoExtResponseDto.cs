using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Информация о пользователе
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class LoginInfoExtResponseDto
    {
        /// <summary>
        /// Public parameterless constructor for the deserializer.
        /// </summary>
        public LoginInfoExtResponseDto()
        {
            
        }

        /// <summary>
        /// Session id
        /// </summary>
        [DataMember(Name = "ticket", Order = 1)]
        public Guid Ticket { get; set; }

        /// <summary>
        /// Имя пользователя
        /// </summary>
        [DataMember(Name = "name", Order = 3)]
        public string Name { get; set; }

        /// <summary>
        /// Имя пользователя на английском
        /// </summary>
        [DataMember(Name = "nameEn", Order = 4)]
        public string NameEn { get; set; }

        /// <summary>
        /// Фамилия пользователя
        /// </summary>
        [DataMember(Name = "secondName", Order = 5)]
        public string SecondName { get; set; }

        /// <summary>
        /// Фамилия пользователя на английском
        /// </summary>
        [DataMember(Name = "secondNameEn", Order = 6)]
        public string SecondNameEn { get; set; }

        /// <summary>
        /// Адрес электронной почты
        /// </summary>
        [DataMember(Name = "email", Order = 7)]
        public string Email { get; set; }

        /// <summary>
        /// Уникальный системный номер, присвоенный клиенту в процессе регистрации в Личном кабинете
        /// </summary>
        [DataMember(Name = "privateId", Order = 8)]
        public string PrivateId { get; set; }

        /// <summary>
        /// Публичный номер клиента. (Ранее Номер системы)
        /// </summary>
        [DataMember(Name = "userId", Order = 8)]
        public string UserId { get; set; }
    }
}
