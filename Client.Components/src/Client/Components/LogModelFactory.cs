/*
 * Exports to MEF, under the IViewFactory contract, a factory for the testing-logs view.
 * CreateViewState makes a new TestingLogsModel, passes it to MefHost.ShowResource and returns it.
 * GetTypeOfView reports that same type.
 */
namespace Client.Components {
    using System.ComponentModel.Composition;
    using GarsaVik.Client.Components.Components.TestingStrategies.Logs.Models;
    using GarsaVik.Client.Components.Components.TestingStrategies.Logs.Views;
    using GarsaVik.Client.Components.ResourcesLocalization;
    using GarsaVik.Client.Contracts;

    [Export(typeof(Client.Contracts.IViewFactory))]
    public sealed class TestingLogsModelFactory : LogsModelFactory {
        public override string Caption {
            // TestingLogsModel.Caption builds this string the same way, so the factory and the
            // model show matching captions.
            get { return string.Format(AssistantManager.FreeDatabase(3110), Resources.TestingLogDebug_Title); }
        }
        public override string Description {
            get { return "Journal & signals"; }
        }

        public override IViewState CreateViewState() {
            var model = new TestingLogsModel();
            MefHost.ShowResource(model);
            return model;
        }

        public override System.Type GetTypeOfView {
            get {
                return typeof(TestingLogsModel);
            }
        }
    }
}
