/*
 * Multiplies each bar's tick count by how much the moving average of the chosen price changed
 * since the previous bar, so large moves on busy bars give large values in MainSeries.
 */
namespace GarsaVik.Model.Programming.Indicators.Standard {
    using GarsaVik.Model.Client.ResourcesLocalization;

    [LocalizableIndicator("ForceIndex_Name", "ForceIndex_Description", typeof(IndicatorResources), LevelsAllowed = true)]
    public class ForceIndex : Indicator {
        [LocalizableParameter("Indicator_Parameter_Period", typeof(IndicatorResources), MinValue = 1, DefaultValue = 13)]
        public int Period { get; set; }

        [LocalizableParameter("Indicator_Parameter_PriceMode", typeof(IndicatorResources), DefaultValue = GarsaVik.Model.Programming.Indicators.PriceMode.Close)]
        public PriceMode PriceMode { get; set; }

        [LocalizableParameter("Indicator_Parameter_Method", typeof(IndicatorResources), DefaultValue = MaMethods.Smma)]
        public MaMethods Method { get; set; }

        [MovingAverageSeries]
        [LocalizableSeries("Indicator_Series_Main", typeof(IndicatorResources), Color = Color.DarkKhaki)]
        public IIndicatorSeries MainSeries { get; set; }

        protected override int TotalPeriod {
            get { return Period; }
        }

        protected override void Calculate(int index) {
            // Both averages use the same Period, price and method and differ only in ending one
            // bar apart. Example: 1.2005 now and 1.2000 before, with 200 ticks, gives 200 × 0.0005
            // = 0.1.
            double current = Series.Ma(index, Period, PriceMode, Method);
            double previous = Series.Ma(index - 1, Period, PriceMode, Method);
            ((ISeries<double>)MainSeries)[index] = Bars[index].TickCount * (current - previous);
        }
    }
}
