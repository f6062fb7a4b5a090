using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    /// <summary>
    /// Нотификация о новых барах
    /// </summary>
    [Serializable]
    [DataContract(IsReference = false)]
    public class NotificationBarsDTO : NotificationBaseDTO
    {
    }
}
