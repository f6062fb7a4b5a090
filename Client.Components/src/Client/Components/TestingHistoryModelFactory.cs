/*
 * Exports to MEF, under IViewFactory, a factory for TestingHistoryModel views. The caption wraps
 * the base class caption in the format string from AssistantManager.FreeDatabase(3110), and the
 * description comes from AssistantManager.FreeDatabase(4252). CreateViewState creates a model,
 * passes it to MefHost.ShowResource and returns it.
 */
namespace Client.Components {
    using System.ComponentModel.Composition;
    using GarsaVik.Client.Components.Components.TestingStrategies.History.Models;
    using GarsaVik.Client.Contracts;

    [Export(typeof(Client.Contracts.IViewFactory))]
    public sealed class TestingHistoryModelFactory : HistoryOrdersFactoryBase {
        public override string Caption {
            get { return string.Format(AssistantManager.FreeDatabase(3110), base.Caption); }
        }
        public override string Description {
            get { return AssistantManager.FreeDatabase(4252); }
        }
        public override System.Type GetTypeOfView {
            get {
                return typeof(TestingHistoryModel);
            }
        }

        public override IViewState CreateViewState() {
            var m = new TestingHistoryModel();
            MefHost.ShowResource(m);
            return m;
        }
    }
}
