/*
 * Email variant of a signal that adds a required description and target address. Orders 9 and 10
 * continue after the base class's members, which the serializer writes first.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [DataContract(IsReference = false), DebuggerDisplay("{Id}"), Serializable]
    public class SignalEmailDTO : SignalBaseDTO
    {
        private string description;
        private string emailAddress;

        public SignalEmailDTO()
        {
        }

        [DataMember(Order = 9, IsRequired = true)]
        public string Description { get => description; set => description = value; }

        [DataMember(Order = 10, IsRequired = true)]
        public string EmailAddress { get => emailAddress; set => emailAddress = value; }
    }
}
