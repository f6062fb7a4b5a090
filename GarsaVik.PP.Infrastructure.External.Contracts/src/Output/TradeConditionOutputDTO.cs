namespace GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output
{
    using System.Runtime.Serialization;

    using GarsaVik.DTO;

    /// <summary>
    /// Account trading conditions, per-instrument conditions, and separate multi-stage leverage
    /// sets for weekdays and for holidays. Each array can be null, which serializes differently
    /// from an empty array. Changing a Name or Order breaks existing clients.
    /// </summary>
    [DataContract]
    public class TradeConditionOutputDTO
    {
        /// <summary>
        /// Настройки торгового счета
        /// </summary>
        [DataMember(Name = "accountTradeConditions", Order = 1)]
        public AccountTradeConditionsDTO AccountTradeConditions { get; set; }

        /// <summary>
        /// Настройки торгового инструмента
        /// </summary>
        [DataMember(Name = "instrumentTradeConditions", Order = 2)]
        public InstrumentTradeConditionsDTO[] InstrumentTradeConditions { get; set; }

        /// <summary>
        /// Мультирычаг для дней недели
        /// </summary>
        [DataMember(Name = "multiStageWeekDayLeverages", Order = 3)]
        public MultiStageLeverageDTO[] MultiStageWeekDayLeverages { get; set; }

        /// <summary>
        /// Мультирычаг для выходных и праздничных дней.
        /// </summary>
        [DataMember(Name = "multiStageHolidayLeverages", Order = 4)]
        public MultiStageLeverageDTO[] MultiStageHolidayLeverages { get; set; }
    }
}
