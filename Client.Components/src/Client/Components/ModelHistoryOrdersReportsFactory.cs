/*
 * Exports to MEF, under IViewFactory, a factory that keeps the caption and description it inherits
 * through ModelHistoryOrdersFactory. CreateViewState builds a ModelHistoryOrdersReports, passes it
 * to MefHost.ShowResource and returns it, and GetTypeOfView reports that type.
 */
namespace Client.Components {
    using System.ComponentModel.Composition;
    using GarsaVik.Client.Components.Models.Reports;
    using GarsaVik.Client.Components.Views.Reports;
    using GarsaVik.Client.Contracts;

    [Export(typeof(Client.Contracts.IViewFactory))]
    public sealed class ModelHistoryOrdersReportsFactory : ModelHistoryOrdersFactory {
        public override System.Type GetTypeOfView {
            get {
                return typeof(ModelHistoryOrdersReports);
            }
        }
        public override IViewState CreateViewState() {
            var m = new ModelHistoryOrdersReports();
            MefHost.ShowResource(m);
            return m;
        }
    }
}
