using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Отчет об ошибке клиента , логи клиента
    /// </summary>
    [DataContract]
    public sealed class ErrorReportZipDto
    {
        /// <summary>
        /// Id ответа от сервера об ошибке
        /// </summary>
        [DataMember(Order = 1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Архив клиентов логов в формате zip
        /// </summary>
        [DataMember(Order = 2)]
        public byte[] Zip { get; set; }
    }
}
