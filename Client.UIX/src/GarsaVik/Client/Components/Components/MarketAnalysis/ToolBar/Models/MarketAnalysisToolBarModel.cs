using System.Runtime.Serialization;

using GarsaVik.Client.Chart.UI;
using GarsaVik.Client.ViewModel.Chart;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.ToolBar.Models
{
    /// <summary>
    /// The chart workspace's main toolbar: 001's main chart toolbar bound to the trade charts'
    /// manager, as 001's ModelMainToolBar factory makes it (the trading workspace puts the same
    /// toolbar, bound to the management charts, at this place).
    /// </summary>
    [DataContract]
    public sealed class MarketAnalysisToolBarModel : ModelMainToolBar<IChartViewManager>
    {
        public MarketAnalysisToolBarModel()
            : base(null)
        {
        }
    }
}
