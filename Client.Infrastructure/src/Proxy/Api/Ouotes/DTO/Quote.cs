using System;
using System.Runtime.Serialization;
using Proxy.Api.Common;
using Proxy.Api.Ouotes.Enum;

namespace Proxy.Api.Ouotes.DTO
{
    /// <summary>
    ///     Котировка
    /// </summary>
    [Serializable]
    [DataContract]
    public sealed class Quote : Common.DTO.BaseObject
    {
        /// <summary>
        ///     Идентификатор инструмента
        /// </summary>
        [DataMember(Order = 1)]
        public InstrumentIdentificators InstrumentId { get; set; }

        /// <summary>
        ///     Цена аска
        /// </summary>       
        [DataMember(Order = 3)]        
        public decimal Ask { get; set; }

        /// <summary>
        ///     Цена бида
        /// </summary>
        [DataMember(Order = 4)]
        public decimal Bid { get; set; }



        /// <summary>
        ///     Время фиксации котировки в aggregation service
        /// </summary>
        public DateTime Time { get; set; }


        /// <summary>
        ///     Ключ для эталонной котировки
        /// </summary>
        public EtalonKey EtalonKey
        {
            // Derived on each read and not serialized, because it has no DataMember.
            get
            {
                var etalonPriceType = EtalonPriceType.Ask;
                // A non-zero bid selects the Bid key; only a zero bid falls back to Ask. A quote
                // with both prices set therefore always keys on Bid.
                if (Bid != 0)
                    etalonPriceType = EtalonPriceType.Bid;

                // Returns a new key built from the current InstrumentId, so the key changes
                // whenever the instrument or the bid changes.
                return new EtalonKey(InstrumentId, etalonPriceType);
            }
        }

        /// <summary>
        ///     Сделать копию котировки
        /// </summary>
        /// <returns></returns>
        public Quote Clone()
        {
            // Shallow copy. All fields are values, so the copy's prices and time can change
            // without touching the original.
            var quote = (Quote) MemberwiseClone();
            return quote;
        }
    }
}
