/*
 * Abstract data contract shared by the alert variants, holding the account, instrument, condition
 * code, price and server time of a signal. The KnownType list lets a serializer that expects
 * SignalBaseDTO accept the listed subclasses.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using Client.Infrastructure;

namespace GarsaVik.DTO
{
    [DataContract(IsReference = false), DebuggerDisplay("{ID}"), Serializable]
    [KnownType(typeof(SignalSoundDTO))]
    [KnownType(typeof(SignalSmsDTO))]
    [KnownType(typeof(SignalEmailDTO))]
    public abstract class SignalBaseDTO
    {
        private byte[] _timestamp;
        private Guid _id;
        private Guid _accountId;
        private Guid _instrumentId;
        private int _conditionType;
        private DateTime _serverTime;
        private decimal _price;

        /// <summary>
        /// DataContractSerializer skips constructors and field initializers when deserializing, so
        /// incoming data that lacks IsActual leaves it false, not true.
        /// </summary>
        private bool _isActual = true;

        protected SignalBaseDTO()
        {
        }

        [DataMember(Name = "__type")]
        public string SubclassType
        {
            // Computed from the runtime type's name and namespace on every read, so each subclass
            // reports its own value without storing it.
            get
            {
                Type t = GetType();
                string s = IconProviderTreeNodeEditor.FreeComponent(t.Name, ContextLoaderTreeNodeEditor.FreeDatabase(9269), t.Namespace);
                return s;
            }
            // Left empty so deserialization can assign the member without error; any received
            // value is discarded, and the getter's value is used.
            set
            {
            }
        }

        [DataMember(Order = 1)]
        public byte[] Timestamp { get => _timestamp; set => _timestamp = value; }

        [DataMember(Order = 2)]
        public Guid Id { get => _id; set => _id = value; }

        [DataMember(Order = 3)]
        public Guid AccountID { get => _accountId; set => _accountId = value; }

        /// <summary>
        /// IsRequired members make deserialization throw a SerializationException when they are
        /// missing from the input.
        /// </summary>
        [DataMember(Order = 4, IsRequired = true)]
        public Guid InstrumentID { get => _instrumentId; set => _instrumentId = value; }

        [DataMember(Order = 5, IsRequired = true)]
        public int ConditionType { get => _conditionType; set => _conditionType = value; }

        [DataMember(Order = 6)]
        public DateTime ServerTime { get => _serverTime; set => _serverTime = value; }

        [DataMember(Order = 7, IsRequired = true)]
        public decimal Price { get => _price; set => _price = value; }

        [DataMember(Order = 8)]
        public bool IsActual { get => _isActual; set => _isActual = value; }
    }
}
