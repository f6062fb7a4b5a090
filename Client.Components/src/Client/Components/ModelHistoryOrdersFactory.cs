namespace Client.Components {
    using System.ComponentModel.Composition;
    using GarsaVik.Client.Components.Models;
    using GarsaVik.Client.Contracts;

    /// <summary>
    /// Not sealed, because ModelHistoryOrdersReportsFactory derives from it. Caption and
    /// Description come from HistoryOrdersFactoryBase.
    /// </summary>
    [Export(typeof(Client.Contracts.IViewFactory))]
    public class ModelHistoryOrdersFactory : HistoryOrdersFactoryBase {
        public override IViewState CreateViewState() {
            var m = new ModelHistoryOrders();
            MefHost.ShowResource(m);
            return m;
        }
        public override System.Type GetTypeOfView {
            get {
                return typeof(ModelHistoryOrders);
            }
        }
    }
}
