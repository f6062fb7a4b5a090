/*
 * Notification naming an account and the kind of change. Its Order 4 and 5 follow Id at 1 and the
 * inherited IsExclude and AccountNumbers at 2 and 3.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [DataContract(IsReference = false)]
    [Serializable]
    public class NotificationAccountDTO:NotificationBaseDTO
    {
        [DataMember(Order = 4)]
        public ModificationType Type { get; set; }

        [DataMember(Order = 5)]
        public Guid AccountId { get; set; }
        
        public enum ModificationType
        {
            Updated,
            Activated,
            Blocked,
            Binding
        }
    }
}
