/*
 * Empty notification contract subtype whose type alone identifies a swap notification.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    [DataContract(IsReference = false), Serializable]
    public class NotificationSwapDTO : NotificationBaseDTO
    {        
    }
}
