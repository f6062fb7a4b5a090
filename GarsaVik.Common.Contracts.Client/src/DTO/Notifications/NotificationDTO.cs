using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    /// <summary>
    /// базовый класс, который все остальные методы
    /// </summary>
    [Serializable, DataContract]
    public abstract class NotificationDTO
    {
        /// <summary>
        /// уникальный идентификатор
        /// </summary>
        [DataMember(Order = 1)]
        public Guid Id
        {
            // Base members are serialized before derived ones, so Id leads every notification on
            // the wire.
            get;
            set;
        }
    }
}
