/*
 * Serializable instrument record: a Guid id and a name, Guids for two currencies and a category,
 * an integer price scale, lot size and number, a description and a Boolean state.
 */
using System;

namespace GarsaVik.Client.DataLayer.DTO
{
    [Serializable]
    internal sealed  class InstrumentDTO
    {
        public Guid Id { get; set; }

        public String Name { get; set; }

        public Guid IdFirstCurrency { get; set; }

        public Guid IdSecondCurrency { get; set; }

        public Int32 PriceScale { get; set; }

        public Int32 LotSize { get; set; }

        public String Description { get; set; }

        public Boolean State { get; set; }

        public int Number { get; set; }

        public Guid IdCategory { get; set; }
    }
}
