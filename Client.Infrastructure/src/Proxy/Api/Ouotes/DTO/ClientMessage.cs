using System;
using System.Runtime.Serialization;
using Proxy.Api.Ouotes.Enum;

namespace Proxy.Api.Ouotes.DTO
{
    /// <summary>
    /// Сообщение от клиента к сервису
    /// </summary>
    [DataContract]
    public class ClientMessage
    {
        /// <summary>
        /// Поддержка живости соединения: вебсокет до этого разрывал соединение даже, когда в нем шла передача данных
        /// По наблюдениям этот код избавляет от разрыва, хотя он и умный :)
        /// Вроде бы простой вопрос, но ни форумы ни документация не дают ответы на вопросы:
        /// знает ли C#-вебсокет  о контрольных фреймах;
        /// как управлять параметрами реализации вебсокета по протоколу RFC 6455.      
        /// </summary>
        [DataMember(Order = 1)]
        public bool Ping { get; set; }

        /// <summary>
        /// Session Id
        /// </summary>
        [DataMember(Order = 2)]
        public Guid SessionId { get; set; }

        /// <summary>
        /// Идентификатор инструмента
        /// </summary>
        [DataMember(Order = 3)]
        public Guid[] InstrumentId { get; set; }

        /// <summary>
        /// Команда для сервиса
        /// </summary>
        [DataMember(Order = 4)]
        public Command Command { get; set; }
    }
}
