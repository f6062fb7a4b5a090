/*
 * Wraps only an account Id; with no Name set, it serializes under the property name.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    [DataContract]
    public class TradeAccountDTO
    {
        [DataMember]
        public Guid Id { get; set; }
    }
}
