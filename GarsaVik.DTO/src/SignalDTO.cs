/*
 * Polymorphic alert signal contracts. An abstract base holds the shared fields: account,
 * instrument, condition type, price, server time and an actual flag. Three subclasses add e-mail,
 * SMS or sound delivery details. The KnownType attributes let DataContractSerializer read a
 * base-typed reference back as any of the three subclasses. Subclass members begin at Order 9 so
 * they follow the base's Orders 1–8. SubclassType writes a "Name:#Namespace" string under
 * "__type", the type-hint form used by DataContractJsonSerializer.
 */
using System;
using System.Runtime.Serialization;
using System.Diagnostics;

namespace GarsaVik.DTO
{
    [Serializable]
    [KnownType(typeof(SignalSmsDTO))]
    [KnownType(typeof(SignalEmailDTO))]
    [KnownType(typeof(SignalSoundDTO))]
    [DebuggerDisplay("{Id}")]
    [DataContract(IsReference = false)]
    public abstract class SignalBaseDTO
    {
        /// <summary>
        /// Derived runtime object type information (used for
        /// serialization).
        /// </summary>
        [DataMember(Name = "__type")]
        public string SubclassType
        {
            get
            {
                // The value comes from the runtime type, so a subclass instance reports its own
                // name even when it is serialized through a base reference.
                var t = GetType();

                // For an e-mail signal this yields "SignalEmailDTO:#GarsaVik.DTO".
                return t.Name + ":#" + t.Namespace;
            }
            // Incoming values are discarded, and the property stays derived from the runtime type.
            // Data contract properties need a setter to be deserialized.
            set
            {
            }
        }

        /// <summary>
        /// Gets or sets a time stamp that can be used to detect collision.
        /// </summary>
        [DataMember(Order = 1)]
        public byte[] Timestamp { get; set; }

        [DataMember(Order = 2)]
        public Guid Id { get; set; }

        [DataMember(Order = 3)]
        public Guid AccountID { get; set; }

        /// <summary>
        /// IsRequired makes deserialization throw a SerializationException when this element is
        /// missing from the input.
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public Guid InstrumentID { get; set; }

        [DataMember(Order = 5, IsRequired = true)]
        public Int32 ConditionType { get; set; }

        [DataMember(Order = 6)]
        public DateTime ServerTime { get; set; }

        [DataMember(Order = 7, IsRequired = true)]
        public decimal Price { get; set; }

        /// <summary>
        /// New signals start as actual. DataContractSerializer skips constructors and field
        /// initializers, so a deserialized signal whose input lacks IsActual ends up false.
        /// </summary>
        private bool _isActual = true;
        [DataMember(Order = 8)]
        public bool IsActual
        {
            get { return _isActual; }
            set { _isActual = value; }
        }
    }

    [Serializable]
    [DebuggerDisplay("{Id}")]
    [DataContract(IsReference = false)]
    public class SignalEmailDTO : SignalBaseDTO
    {
        /// <summary>
        /// Description and EmailAddress are both required, so an e-mail signal missing either
        /// element fails to deserialize.
        /// </summary>
        [DataMember(Order = 9, IsRequired = true)]
        public string Description { get; set; }

        [DataMember(Order = 10, IsRequired = true)]
        public string EmailAddress { get; set; }
    }



    /// <summary>
    /// SMS Signal
    /// </summary>
    [Serializable]
    [DebuggerDisplay("{Id}")]
    [DataContract(IsReference = false)]
    public class SignalSmsDTO : SignalBaseDTO
    {
        [DataMember(Order = 9, IsRequired = true)]
        public string Description { get; set; }

        [DataMember(Order = 10, IsRequired = true)]
        public string PhoneNumber { get; set; }
    }

    [Serializable]
    [DebuggerDisplay("{Id}")]
    [DataContract(IsReference = false)]
    public class SignalSoundDTO : SignalBaseDTO
    {
        [DataMember(Order = 9)]
        public SoundType TypeOfSound { get; set; }

        [DataMember(Order = 10)]
        public Int32 MaximumRepetition { get; set; }

        [DataMember(Order = 11)]
        public Int32 Timeout { get; set; }
    }

    [DataContract]
    public enum SoundType
    {
        /// <summary>
        /// EnumMember values make the serialized form the strings "1", "2" and "3" instead of the
        /// member names.
        /// </summary>
        [EnumMember(Value = "1")]
        Quiet = 1,

        [EnumMember(Value = "2")]
        Soft = 2,

        [EnumMember(Value = "3")]
        Loud = 3
    }
}
