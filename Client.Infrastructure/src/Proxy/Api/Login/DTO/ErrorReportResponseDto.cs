using System;
using System.Runtime.Serialization;

namespace Proxy.Api.Login.DTO
{
    /// <summary>
    /// Ответ сервера на отчете об ошибке клиента
    /// </summary>
    [DataContract]
    public sealed class ErrorReportResponseDto
    {
        /// <summary>
        /// Конструктор для десериализации
        /// </summary>
        public ErrorReportResponseDto()
        {

        }

        /// <summary>
        /// Id ошибки на сервере
        /// </summary>
        [DataMember(Order = 1)]
        public Guid Id { get; set; }

        /// <summary>
        /// Признак необходимости отправки логов клиента на сервер 
        /// </summary>
        [DataMember(Order = 2)]
        public bool IsAcceptLogs { get; set; }
    }
}
