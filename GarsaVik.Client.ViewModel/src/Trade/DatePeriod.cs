/*
 * Lists the date ranges a period filter offers: Day, Week, Month, Year, All, Custom and
 * IPamm4Weeks. Each has a localized description looked up in Resources by its key. Values are
 * implicit, counting up from zero in declared order.
 */
using GarsaVik.Client.Localization;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel.Trade
{
    public enum DatePeriod
    {
		[LocalizableDescription("DatePeriod_Intervals_Day", typeof(Resources), "")]
		Day,
		[LocalizableDescription("DatePeriod_Intervals_Week", typeof(Resources), "")]
        Week,
		[LocalizableDescription("DatePeriod_Intervals_Month", typeof(Resources), "")]
		Month,
		[LocalizableDescription("DatePeriod_Intervals_Year", typeof(Resources), "")]
		Year,
		[LocalizableDescription("DatePeriod_Intervals_All", typeof(Resources), "")]
		All,
		[LocalizableDescription("DatePeriod_Intervals_Custom", typeof(Resources), "")]
		Custom,
		[LocalizableDescription("DatePeriod_Intervals_PeriodIpa", typeof(Resources), "")]
		IPamm4Weeks
    }
}
