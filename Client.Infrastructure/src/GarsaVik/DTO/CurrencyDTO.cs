/*
 * Maps a currency Guid to its symbol; with no Name set, the keys are Id and Symbol.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
    [Serializable]
    [DataContract]
    public class CurrencyDTO
    {
        [DataMember(Order = 1)]
        public Guid Id { get; set; }
        [DataMember(Order = 2)]
        public string Symbol { get; set; }
    }
}
