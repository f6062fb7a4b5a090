/*
 * Empty notification contract subtype whose type alone identifies a trade conditions notification.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    [DataContract(IsReference = false), Serializable]
    public class NotificationTradeConditionsDTO : NotificationBaseDTO
    {        
    }
}
