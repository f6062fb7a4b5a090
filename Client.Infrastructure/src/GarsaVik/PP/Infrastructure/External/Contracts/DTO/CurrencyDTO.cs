/*
 * Holds a currency's Guid id and display name for data-contract serialization; the id goes on the
 * wire as "currencytId", spelled exactly as written, so any peer reading or writing this contract
 * must use that key.
 */
using System;
using System.Runtime.Serialization;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO
{
    /// <summary>
    /// Currency
    /// </summary>
    [DataContract]
    public class CurrencyDTO
    {
        public CurrencyDTO()
        {

        }

        /// <summary>
        /// Id
        /// </summary>
        [DataMember(Name = "currencytId", Order = 1)]
        public Guid Id { get; set; }

        /// <summary>
        /// CurrencyName
        /// </summary>
        [DataMember(Name = "currencyName", Order = 2)]
        public string Name { get; set; }
    }    
}
