using System.Collections.Generic;
using System.Linq;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Programming;
using GarsaVik.Model.Programming.Indicators;

namespace Model.Client
{
    /// <summary>
    /// The saved states of an indicator's parameters, levels and series.
    /// </summary>
    internal static class ClientCollectionFunctionType
    {
        internal static ParameterState[] FreeDatabase(IEnumerable<Parameter> parameters)
        {
            return parameters.Select(p => ((IStateful<ParameterState>)p).GetState()).ToArray();
        }

        internal static IndicatorLevelState[] ClearSymbol(IEnumerable<IndicatorLevel> levels)
        {
            return levels.Select(l => ((IStateful<IndicatorLevelState>)l).GetState()).ToArray();
        }

        internal static SeriesState[] FreeComponent(IEnumerable<SeriesProperties> series)
        {
            return series.Select(s => ((IStateful<SeriesState>)s).GetState()).ToArray();
        }
    }
}
