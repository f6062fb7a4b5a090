/*
 * SMS variant of a signal that adds a required description and phone number. Orders 9 and 10
 * continue after the base class's members, which the serializer writes first.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [DataContract(IsReference = false), DebuggerDisplay("{Id}"), Serializable]
    public class SignalSmsDTO : SignalBaseDTO
    {
        private string description;
        private string phoneNumber;

        public SignalSmsDTO()
        {
        }

        [DataMember(Order = 9, IsRequired = true)]
        public string Description { get => description; set => description = value; }

        [DataMember(Order = 10, IsRequired = true)]
        public string PhoneNumber { get => phoneNumber; set => phoneNumber = value; }
    }
}
