/*
 * Abstract data-contract base holding an Id; because the constructor is protected, only derived
 * classes can be created.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public abstract class NotificationDTO
    {
        [DataMember(Order = 1)]
        public Guid Id { get; set; }

        protected NotificationDTO(){}

        /// <summary>
        /// Returns the runtime class of the instance, even when it is reached through a base-typed
        /// reference.
        /// </summary>
        public Type GetRealType()
        {
            return GetType();
        }
    }
}
