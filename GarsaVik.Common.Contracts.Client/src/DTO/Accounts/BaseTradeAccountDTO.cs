/*
 * Extends the account transfer object with trade settings: passwords, account type, leverage, and
 * group ID and name, all sent as data members. Its protected constructors only forward to the
 * base, and the timestamp one stores the given array.
 */
namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
    using global::System;
    using global::System.Runtime.Serialization;

    [DataContract]
    [KnownType(typeof(BaseAccountDTO))]
    public class BaseTradeAccountDTO : BaseAccountDTO
    {
        protected BaseTradeAccountDTO(byte[] timestamp)
            : base(timestamp)
        {
        }

        protected BaseTradeAccountDTO()
        {
        }

        [DataMember]
        public string Password { get; set; }

        [DataMember]
        public string InvestPassword { get; set; }

        [DataMember]
        public Guid TradeAccountTypeID { get; set; }

        [DataMember]
        public long Leverage { get; set; }

        [DataMember]
        public Guid GroupID { get; set; }

        [DataMember]
        public string GroupName { get; set; }
    }
}
