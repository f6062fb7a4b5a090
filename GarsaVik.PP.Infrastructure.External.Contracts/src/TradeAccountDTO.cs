/*
 * Identifies a trade account by its Guid alone, as a data contract.
 */
namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class TradeAccountDTO
    {
        [DataMember]
        public Guid Id { get; set; }
    }
}
