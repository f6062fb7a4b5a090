/*
 * Notification contract that adds an update kind, Critical or Trivial, serialized as an ordered
 * data member.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Notifications
{
    [DataContract(IsReference = false), Serializable]
    public sealed class NotificationUpdateDTO : NotificationBaseDTO
    {
        public enum UpdateType
        {
            Critical,
            Trivial
        }

        /// <summary>
        /// Defaults to Critical, the zero value, when never set or when missing from a deserialized
        /// message.
        /// </summary>
        private UpdateType _type;

        [DataMember(Order = 4)]
        public UpdateType Type
        {
            get { return _type; }
            set { _type = value; }
        }
    }
}
