/*
 * Declares a data contract serializable logs panel state that adds nothing to BaseLogsModel beyond
 * fixing MarketAnalysisLogsViewModel.
 */
using System.Runtime.Serialization;
using Client.Components;
using GarsaVik.Client.Components.Models;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.Logs.Models
{
    [DataContract]
    internal sealed class LogsModel : BaseLogsModel<MarketAnalysisLogsViewModel>
    {
    }
}
