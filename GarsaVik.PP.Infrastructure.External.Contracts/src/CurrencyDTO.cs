/*
 * Pairs a currency's Guid, sent under the wire name "currencytId" exactly as written, with its
 * name, sent as "currencyName".
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    [DataContract]
    public class CurrencyDTO
    {
        [DataMember(Order = 1, Name = "currencytId")]
        public Guid Id { get; set; }

        [DataMember(Order = 2, Name = "currencyName")]
        public string Name { get; set; }
    }
}
