using System.Collections.Generic;
using System.Linq;
using Client.Contracts;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Model.Client.MarketData;
using Model;

namespace Client.View
{
    /// <summary>
    /// Made by the MEF host with the event manager, the user settings provider and the settings
    /// file; no member of it is called in the build.
    /// </summary>
    public sealed class WindowSetClientScope
    {
        public WindowSetClientScope(MemorySetFunctionType eventManager, SelectionEventArgs userSettingsProvider, MethodList clientSettings)
        {
        }
    }

    /// <summary>
    /// Made by the MEF host with the event manager, the program management's chart view manager,
    /// the user settings provider and the settings file; no member of it is called in the build.
    /// </summary>
    public sealed class PcitureStreamClientScope
    {
        public PcitureStreamClientScope(MemorySetFunctionType eventManager, IManagementChartViewManager chartViewManager, SelectionEventArgs userSettingsProvider,
            MethodList clientSettings)
        {
        }
    }

    public static class ResourceTokenClientScope
    {
        /// <summary>
        /// The time frames a chart view manager starts with: one of each base period type, all
        /// shown.
        /// </summary>
        public static IEnumerable<AssemblyDictionary> FreeDatabase()
        {
            return Period.GetBaseTypes().Select(type => new AssemblyDictionary(new Period(type).ToString(), true)).ToArray();
        }
    }
}
