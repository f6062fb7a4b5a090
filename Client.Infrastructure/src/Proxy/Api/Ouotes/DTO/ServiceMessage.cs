using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Proxy.Api.Ouotes.Enum;

namespace Proxy.Api.Ouotes.DTO
{
    /// <summary>
    /// Сообщение от сервиса к клиенту
    /// </summary>
    [DataContract]    
    public class ServiceMessage
    {
        /// <summary>
        /// Статус ошибки
        /// </summary>
        [DataMember(Order = 1)]
        public ErrorStatus ErrorStatus { get; set; }

        /// <summary>
        ///     Коллекция котировок
        /// </summary>
        [DataMember(Order = 2)]        
        public List<Quote> Quotes { get; set; }

        /// <summary>
        ///     Оповещение
        /// </summary>
        [DataMember(Order = 3)]
        public GarsaVik.DTO.NotificationBaseDTO Alert { get; set; }

        /// <summary>
        ///     ЕТАЛОННОЕ время
        /// </summary>
        [DataMember(Order = 4)]
        public DateTime EtalonTime { get; set; }

        /// <summary>
        ///     Дельта между ЕТАЛОННЫМ временем и UTC.Now
        ///     От еталонной котировки до UTC.Now ее уже могли разослать. Если для всех отослано уже ничего не делаю.
        ///     Если наоборот - считаю как задержалась.
        /// </summary>
        [DataMember(Order = 5)]
        public long DeltaTicks { get; set; }


        /// <summary>
        /// Has no summary and no use is shown here; it is carried under Order 6 next to DeltaTicks.
        /// </summary>
        [DataMember(Order = 6)]
        public List<long> Deltas { get; set; }

        /// <summary>
        /// Пинг
        /// </summary>
        [DataMember(Order = 7)]
        public bool Ping { get; set; }
    }
}
