using GarsaVik.Client.Localization;
using GarsaVik.Client.Localization.ResourcesLocalization;

namespace GarsaVik.Client.Components.Components.Optimization.OptimizationChart
{
    /// <summary>
    /// The result of the optimization passes that the optimization chart plots, in the order of
    /// its menu.
    /// </summary>
    public enum ChartParameter
    {
        [LocalizableDescription("OptimizationChart_Parameters_Profit", typeof(Resources))]
        Profit,
        [LocalizableDescription("OptimizationChart_Parameters_TotalPositions", typeof(Resources))]
        TotalPositions,
        [LocalizableDescription("OptimizationChart_Parameters_DrawdownCurrency", typeof(Resources))]
        DrawdownCurrency,
        [LocalizableDescription("OptimizationChart_Parameters_DrawdownPercent", typeof(Resources))]
        DrawdownPercent,
        [LocalizableDescription("OptimizationChart_Parameters_ProfitRatio", typeof(Resources))]
        ProfitRatio,
        [LocalizableDescription("OptimizationChart_Parameters_CoefficientOfTrust", typeof(Resources))]
        CoefficientOfTrust,
        [LocalizableDescription("OptimizationChart_Parameters_Expectation", typeof(Resources))]
        Expectation
    }

    /// <summary>
    /// The optimization chart's header for each chart parameter.
    /// </summary>
    internal static class OptimizationResources
    {
        internal static string Profit { get { return Resources.OptimizationChart_Header_Profit; } }
        internal static string TotalPositions { get { return Resources.OptimizationChart_Header_TotalPositions; } }
        internal static string DrawdownCurrency { get { return Resources.OptimizationChart_Header_DrawdownCurrency; } }
        internal static string DrawdownPercent { get { return Resources.OptimizationChart_Header_DrawdownPercent; } }
        internal static string ProfitRatio { get { return Resources.OptimizationChart_Header_ProfitRatio; } }
        internal static string CoefficientOfTrust { get { return Resources.OptimizationChart_Header_CoefficientOfTrust; } }
        internal static string Expectation { get { return Resources.OptimizationChart_Header_Expectation; } }
    }
}
