/*
 * Pairs a Guid with a symbol string, serialized under their property names at Order 1 and 2.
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
