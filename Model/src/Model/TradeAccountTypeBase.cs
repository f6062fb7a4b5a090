/*
 * Picks a leverage tier for an account balance from either the weekday or the holiday tier list,
 * decides whether a given time falls in the holiday window, and caps a leverage by the maximum for
 * the window that applies. Subclasses supply FridayMarginTime and MondayMarginTime, which bound
 * that window, and they fill the two tier arrays through the protected setters.
 */
namespace Model {
    using System;
    using System.Linq;

    public abstract class TradeAccountTypeBase : DomainEntity {
        private MultiStageLeverage[] weekdayPolicy;

        private MultiStageLeverage[] holidayPolicy;

        
        protected TradeAccountTypeBase(Guid id) : 
                base(id) {
        }

        public abstract TimeSpan FridayMarginTime {
            get;
        }

        public abstract TimeSpan MondayMarginTime {
            get;
        }

        public MultiStageLeverage[] MultiStageLeverageForWeekDay
        {
            get { return weekdayPolicy; }
            protected set { weekdayPolicy = value; }
        }

        public MultiStageLeverage[] MultiStageLeverageForHoliday
        {
            get { return holidayPolicy; }
            protected set { holidayPolicy = value; }
        }

        public int? ExitNode(decimal balance) {
            return PublishSymbol(balance, MultiStageLeverageForWeekDay);
            
        }

        public int? ReplaceSelection(decimal balance) {
            return PublishSymbol(balance, MultiStageLeverageForHoliday);
            
        }

        /// <summary>
        /// The leverage tiers and the holiday times under the names the callers use.
        /// </summary>
        public int? GetLeverage(decimal balance) => ExitNode(balance);

        public int? GetHolidayLeverage(decimal balance) => ReplaceSelection(balance);

        public TimeSpan HolidayStart => FridayMarginTime;

        public TimeSpan HolidayEnd => MondayMarginTime;

        /// <summary>
        /// Null tiers, or tiers that fail the ToolboxEditorFunctionType check, give null. Otherwise
        /// the tiers are sorted by BalanceBoundary in ascending order and the last one that passes
        /// the FunctionHelperFunctionType check with the balance is chosen. For boundaries 0,
        /// 100000 and 500000 where only the first two pass, the 100000 tier's LeverageBoundary is
        /// returned. If no tier passes, the result is null.
        /// </summary>
        private int? PublishSymbol(decimal balance, MultiStageLeverage[] policies){
			MultiStageLeverage appliedPolicy;
            if (policies == null || ToolboxEditorFunctionType.FreeComponent(policies) == false) {
                return null;
            }

            appliedPolicy = policies
                    .OrderBy(j => j.BalanceBoundary)
                    .LastOrDefault(j => FunctionHelperFunctionType.FreeComponent(j.BalanceBoundary, balance));

            return appliedPolicy == null ? (int?)null : appliedPolicy.LeverageBoundary;
        }

        /// <summary>
        /// Caps the leverage at maxLeverage and uses maxLeverage when no leverage is given: 25 and
        /// 10 give 10, and 5 and 10 give 5.
        /// </summary>
        private long ViewMethod(long? leverage, long maxLeverage) {
            return leverage.HasValue && leverage.Value < maxLeverage ? leverage.Value : maxLeverage;
        }

        public bool IsHolidayTime(DateTime currentEvaluationTime = default(DateTime)) {
            // When ResourceTableFunctionType.FreeComponent holds for the argument and
            // default(DateTime), DateTime.UtcNow is used instead. The DayOfWeek of the value is
            // read as given, with no time-zone conversion.
            if (ResourceTableFunctionType.FreeComponent(currentEvaluationTime, default(DateTime))) {
                currentEvaluationTime = DateTime.UtcNow;
            }

            var isHoliday = currentEvaluationTime.DayOfWeek == DayOfWeek.Saturday || currentEvaluationTime.DayOfWeek == DayOfWeek.Sunday;
            // Monday before the MondayMarginTime time and Friday after the FridayMarginTime time count as
            // holiday, along with the weekend.
            var isMondayMorning = currentEvaluationTime.DayOfWeek == DayOfWeek.Monday && SelectionResolverFunctionType.FreeComponent(currentEvaluationTime.TimeOfDay, MondayMarginTime);
            var isFridayNight = currentEvaluationTime.DayOfWeek == DayOfWeek.Friday && DomainStreamFunctionType.FreeComponent(currentEvaluationTime.TimeOfDay, FridayMarginTime);
            var holiday = isHoliday || isMondayMorning || isFridayNight;

            return holiday;
        }

        /// <summary>
        /// The evaluation time goes on to IsHolidayTime, and the holiday pair is used only when
        /// that reports a holiday; either pair is capped by its own maximum.
        /// </summary>
        public long GetEffectiveLeverage(long? weekdayLeverage, long weekdayMaxLeverage, long? holidayLeverage, long holidayMaxLeverage, DateTime currentEvaluationTime = default(DateTime)) {
            if (IsHolidayTime(currentEvaluationTime) == false) {
                return ViewMethod(weekdayLeverage, weekdayMaxLeverage);
            
            }
            return ViewMethod(holidayLeverage, holidayMaxLeverage);

        }
    }
}
