/*
 * Extends BaseLogsViewModel with a Settings property. MEF fills it by importing the ILogsSettings
 * contract, and it is exposed as IGridSortableSettings to satisfy IGridSortableViewModel.
 */
namespace Client.Components {
    using Client.Contracts;
    using GarsaVik.Client.ViewModel.Common;
    using GarsaVik.Client.ViewModel.Log;
    using System.ComponentModel.Composition;

    internal sealed class MarketAnalysisLogsViewModel : BaseLogsViewModel, IGridSortableViewModel {

        private IGridSortableSettings settings;

        [Import(typeof(ILogsSettings))]
        public IGridSortableSettings Settings {
            get {
                return settings;
            }
            private set {
                settings = value;
            }
        }
    }
}
