using System;
using System.Collections.Generic;

namespace Model.Client
{
    /// <summary>
    /// Trade conditions common to all instruments of a trade account. The Friday and Monday margin
    /// times bound the holiday leverage period.
    /// </summary>
    public sealed class TradeAccountType : TradeAccountTypeBase
    {
        private readonly TimeSpan fridayMarginTime;
        private readonly TimeSpan mondayMarginTime;

        public TradeAccountType(Guid accountId, decimal maxLot, decimal minLot, decimal stepLotChange, int freezeLevel, int marginCallLevel,
            int stopOutLevel, int maxOpenPositions, int maxPendingOrders, bool autotradingState, TimeSpan fridayMarginTime, TimeSpan mondayMarginTime,
            List<MultiStageLeverage> weekDayLeverages, List<MultiStageLeverage> holidayLeverages,
            int maxAutoRequestCount, int maxManualRequestCount, int lotScale)
            : base(accountId)
        {
            MaxLot = maxLot;
            MinLot = minLot;
            StepLotChange = stepLotChange;
            FreezeLevel = freezeLevel;
            MarginCallLevel = marginCallLevel;
            StopOutLevel = stopOutLevel;
            MaxOpenPositions = maxOpenPositions;
            MaxPendingOrders = maxPendingOrders;
            AutotradingState = autotradingState;
            this.fridayMarginTime = fridayMarginTime;
            this.mondayMarginTime = mondayMarginTime;
            MultiStageLeverageForWeekDay = weekDayLeverages?.ToArray();
            MultiStageLeverageForHoliday = holidayLeverages?.ToArray();
            MaxAutoRequestCount = maxAutoRequestCount;
            MaxManualRequestCount = maxManualRequestCount;
            LotScale = lotScale;
        }

        public override TimeSpan FridayMarginTime
        {
            get { return fridayMarginTime; }
        }

        public override TimeSpan MondayMarginTime
        {
            get { return mondayMarginTime; }
        }

        public decimal MaxLot { get; }

        public decimal MinLot { get; }

        public decimal StepLotChange { get; }

        public int FreezeLevel { get; }

        public int MarginCallLevel { get; }

        public int StopOutLevel { get; }

        public int MaxOpenPositions { get; }

        public int MaxPendingOrders { get; }

        public bool AutotradingState { get; }

        public int MaxAutoRequestCount { get; }

        public int MaxManualRequestCount { get; }

        public int LotScale { get; }

        /// <summary>
        /// The lot scale, the lot format and the weekday of the Friday close under the names the callers use.
        /// </summary>
        public int DisplayLotScale => LotScale;

        public string LotFormat => "F" + LotScale;

        public string DisableLine => LotFormat;

        public int GenerateBookmark => (int)DayOfWeek.Friday;
    }
}
