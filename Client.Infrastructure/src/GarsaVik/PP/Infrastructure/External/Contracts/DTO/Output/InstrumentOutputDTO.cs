using System;
using System.Runtime.Serialization;

using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Enums;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	/// <summary>
	/// Контракт описывает финансовый инструмент, торгуемый в системе.
	/// </summary>
	[DataContract]
	public class InstrumentOutputDTO
	{
		/// <summary>
		/// Deserialized instances skip this constructor, so defaults set here apply only to objects
		/// built locally.
		/// </summary>
		public InstrumentOutputDTO() { }

		/// <summary>
		/// Id торгового инструмента, торгуемого в системе.
		/// </summary>
		[DataMember(Name = "instrumentId", Order = 1)]
		public Guid InstrumentId { get; set; }

		/// <summary>
		///  Имя (тикер) инструмента, торгуемого в системе.
		/// </summary>
		[DataMember(Name = "instrumentName", Order = 2)]
		public string InstrumentName { get; set; }

		/// <summary>
		///  Базовая валюта, от которой рассчитывается P/L по торгуемому в системе инструменту.
		/// </summary>
		[DataMember(Name = "baseCurrency", Order = 4)]
		public CurrencyDTO Left { get; set; }

		/// <summary>
		/// Валюта котировки торгуемого инструмента.
		/// </summary>
		[DataMember(Name = "quotationCurrency", Order = 5)]
		public CurrencyDTO Right { get; set; }

		/// <summary>
		///  Порядок сортировки инструмента.
		/// </summary>
		[DataMember(Name = "number", Order = 6)]
		public int OrderNumber { get; set; }

		/// <summary>
		/// Точность (количество знаков после запятой) любой цены по торгуемому инструменту.
		/// </summary>
		[DataMember(Name = "priceScale", Order = 7)]
		public int Scale { get; set; }

		/// <summary>
		/// Размер лота инструмента, торгуемого в системе.
		/// </summary>
		[DataMember(Name = "lotSize", Order = 8)]
		public int LotSize { get; set; }

		/// <summary>
		/// Описание торгуемого в системе инструмента.
		/// </summary>
		[DataMember(Name = "description", Order = 9)]
		public string Description { get; set; }

		/// <summary>
		/// Последняя цена продавца по данному инструменту.
		/// </summary>
		[DataMember(Name = "lastAsk", Order = 10)]
		public double LastAsk { get; set; }

		/// <summary>
		/// Последняя цена покупателя по данному инструменту.
		/// </summary>
		[DataMember(Name = "lastBid", Order = 11)]
		public double LastBid { get; set; }

		/// <summary>
		/// Время, когда были получены последние цены.
		/// </summary>
		[DataMember(Name = "lastQuoteTime", Order = 12)]
		public DateTime LastQuoteTime { get; set; }

		/// <summary>
		/// True, если инструмент разрешен для торговли промтоттерами в данный момент.
		/// </summary>
		[DataMember(Name = "enabled", Order = 13)]
		public bool Enabled { get; set; }

		/// <summary>
		/// Статус инструмента.
		/// </summary>
		[DataMember(Name = "status", Order = 14)]
		public ActivationStatus Status { get; set; }
	}
}
