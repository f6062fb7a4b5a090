/*
 * Data contract that bundles account trade conditions, per-instrument conditions and two
 * multi-stage leverage tables, one for week days and one for holidays. They are serialized in that
 * order.
 */
using System.Runtime.Serialization;

using GarsaVik.DTO;

namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
	[DataContract]
	public class TradeConditionOutputDTO
	{
		public TradeConditionOutputDTO()
		{
		}

		[DataMember(Name = "accountTradeConditions", Order = 1)]
		public AccountTradeConditionsDTO AccountTradeConditions { get; set; } 

		[DataMember(Name = "instrumentTradeConditions", Order = 2)]
		public InstrumentTradeConditionsDTO[] InstrumentTradeConditions { get; set; }

		/// <summary>
		/// Both leverage arrays have the same element type, MultiStageLeverageDTO, so only the
		/// member name tells the week-day table from the holiday table.
		/// </summary>
		[DataMember(Name = "multiStageWeekDayLeverages", Order = 3)]
		public MultiStageLeverageDTO[] MultiStageWeekDayLeverages { get; set; } 

		[DataMember(Name = "multiStageHolidayLeverages", Order = 4)]
		public MultiStageLeverageDTO[] MultiStageHolidayLeverages { get; set; } 
	}
}
