/*
 * Serializable base for account transfer objects. The KnownType attributes let the data contract
 * serializer accept the listed subtypes where a BaseAccountDTO is declared. Both constructors are
 * protected, so only derived types can call them, and one of them also sets the Timestamp.
 */
namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
    using global::System;
    using global::System.Diagnostics;
    using global::System.Runtime.Serialization;
    using GarsaVik.Common.Contracts.Client.Global;

    [DebuggerDisplay("{Number}")]
    [DataContract]
    [KnownType(typeof(UserAccountDTO))]
    [KnownType(typeof(SystemAccountDTO))]
    [KnownType(typeof(BaseTradeAccountDTO))]
    [KnownType(typeof(RealTradeAccountDTO))]
    [KnownType(typeof(DemoTradeAccountDTO))]
    public class BaseAccountDTO : IDbEntity, IEditable
    {
        /// <summary>
        /// Stores the caller's array reference as given, and a null array is accepted.
        /// </summary>
        protected BaseAccountDTO(byte[] timestamp)
        {
            this.Timestamp = timestamp;
        }

        protected BaseAccountDTO()
        {
        }

        [DataMember]
        public Guid CurrencyID { get; set; }

        [DataMember]
        public Guid ID { get; set; }

        [DataMember]
        public byte[] Timestamp { get; set; }

        [DataMember]
        public Guid UserID { get; set; }

        [DataMember]
        public string Number { get; set; }

        [DataMember]
        public decimal Balance { get; set; }

        [DataMember]
        public string Description { get; set; }

        public override string ToString()
        {
            // Balance and the other values are formatted with the current culture, so the text can
            // differ between machines.
            return string.Format("Account. ID '{0}' Number '{1}' Balance '{2}'", this.ID, this.Number, this.Balance);
        }
    }
}
