/*
 * Serializable data contract for one trading instrument. It holds identity and currencies, price
 * scale and lot size, trading limits and markups, and a last-quote snapshot with bid, ask, volume
 * and time. DataContractSerializer writes the base type's members first. Within this class,
 * members without an Order come first in alphabetical order, then the ordered ones by ascending
 * Order.
 */
using System;
using System.Runtime.Serialization;

namespace GarsaVik.DTO
{
	[Serializable]
	[DataContract(IsReference = false)]
	public class SMInstrumentDTO : BaseUpdateDTO
	{
		#region Properties

        #region Base
        /// <summary>
        /// Id shares Order 9 with Description, and ties are broken alphabetically, so Description
        /// is written before Id.
        /// </summary>
        [DataMember(Order = 9)]
        public Guid Id { get; set; }

		[DataMember(Order = 1)]
        public string Name { get; set; }

		[DataMember(Order = 2)]
        public CurrencyDTO BaseCurrency { get; set; }

		[DataMember(Order = 3)]
        public CurrencyDTO CounterCurrency { get; set; }

		[DataMember(Order = 9)]
        public string Description { get; set; }

		[DataMember(Order = 4)]
        public int PriceScale { get; set; }

        [DataMember(Order = 6)]
        public int LotSize { get; set; }

		[DataMember(Order = 8)]
        public int OrderNumber { get; set; }

		[DataMember(Order = 10)]
        public bool Enabled { get; set; }

        [DataMember(Order = 11)]
        public int TickReceiveTimeout { get; set; }

        #region Added for MSSQL conversion

        /// <summary>
        /// This and every later member has no Order, so each is serialized alphabetically ahead of
        /// all ordered members, e.g. Category precedes Name. Being nullable, CultureId can travel
        /// as absent instead of a number.
        /// </summary>
        [DataMember]
        public Nullable<Int32> CultureId { get; set; }


        [DataMember]
        public string MarginCurrency { get; set; }

        [DataMember]
        public string ProfitCurrency { get; set; }

        [DataMember]
        public string Category { get; set; }

        [DataMember]
        public Guid CategoryID { get; set; }

        #endregion
        #endregion

        #region Trading



        [DataMember]
        public decimal MaxAggregatedLotForGroup1 { get; set; }

        [DataMember]
        public decimal MaxAggregatedLotForGroup2 { get; set; }

        [DataMember]
        public decimal Markup { get; set; }

        [DataMember]
        public bool SwapAutoSync { get; set; }

        [DataMember]
        public int QuoteMarkupAsk { get; set; }

        [DataMember]
        public int QuoteMarkupBid { get; set; }

        [DataMember]
        public byte Identificator { get; set; }
        #endregion

        #region Last Quote
        [DataMember]
        public double LastAsk { get; set; }

        [DataMember]
        public double LastBid { get; set; }

        [DataMember]
        public double Volume { get; set; }

        /// <summary>
        /// Nullable, so an instrument with no recorded quote time carries null here.
        /// </summary>
        [DataMember]
        public DateTime? LastQouteTime { get; set; }

        [DataMember]
        public bool IsNotify { get; set; }

        #endregion 

        #endregion
	}
}
