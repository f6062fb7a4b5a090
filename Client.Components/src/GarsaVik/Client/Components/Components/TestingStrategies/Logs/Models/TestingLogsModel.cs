/*
 * A data-contract logs model for testing, built on BaseLogsModel with TestingLogsViewModel. Its
 * only addition is a caption made by inserting the localized testing-log title into the format
 * returned by AssistantManager.FreeDatabase(3110).
 */
namespace GarsaVik.Client.Components.Components.TestingStrategies.Logs.Models {
    using global::Client.Components;
    using GarsaVik.Client.Components.Models;
    using GarsaVik.Client.ViewModel.Testing;
    using ResourcesLocalization;

    [System.Runtime.Serialization.DataContract]
    sealed class TestingLogsModel : BaseLogsModel<TestingLogsViewModel> {
        public override string Caption {
            get {
                return string.Format(AssistantManager.FreeDatabase(3110), Resources.TestingLogDebug_Title);
            }
        }
    }
}
