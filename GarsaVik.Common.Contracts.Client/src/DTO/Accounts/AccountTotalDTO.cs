/*
 * Data contract carrying four decimal account totals (profit, overnight, balance and margin), with
 * no calculation of its own.
 */
using System.Runtime.Serialization;

namespace GarsaVik.Common.Contracts.Client.DTO.Accounts
{
    [DataContract]
    public class AccountTotalDTO
    {
        [DataMember]
        public decimal Profit { get; set; }

        [DataMember]
        public decimal Overnight { get; set; }

        [DataMember]
        public decimal Balance { get; set; }

        [DataMember]
        public decimal Margin { get; set; }
    }
}
