/*
 * Chart printing choices, page orientation and scale, with a localized description key from
 * Resources on each value; ChartPrintScaleEnum is the scale IChartView.GetChartControlImage takes.
 */
using GarsaVik.Client.Localization;
using GarsaVik.Client.ViewModel.ResourcesLocalization;

namespace GarsaVik.Client.ViewModel
{
    public enum ChartPrintOrientationEnum
    {
        [LocalizableDescription("ChartPrintOrintationEnum_Landscape", typeof (Resources))]
        Landscape,

        [LocalizableDescription("ChartPrintOrintationEnum_Book", typeof (Resources))]
        Portrait,
    }

    public enum ChartPrintScaleEnum
    {
        [LocalizableDescription("ChartPrintScaleEnum_OneTwoOne", typeof (Resources))]
        OneTwoOne,

        [LocalizableDescription("ChartPrintScaleEnum_OneTwoTwo", typeof (Resources))]
        OneTwoTwo
    }
}
