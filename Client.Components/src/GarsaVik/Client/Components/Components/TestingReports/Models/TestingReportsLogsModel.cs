/*
 * View state for the testing log panel. All behaviour comes from BaseLogsModel closed over
 * TestingReportsLogsViewModel. Only the caption is overridden, built by
 * AddinSettings.GetApplicationName from the localized debug-log title.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using GarsaVik.Client.Components.Models;
using GarsaVik.Client.Components.ResourcesLocalization;
using Client.Components;

namespace GarsaVik.Client.Components.Components.TestingReports.Models
{
    [DataContract]
    internal sealed class TestingReportsLogsModel : BaseLogsModel<TestingReportsLogsViewModel>
    {
        #region Constructors

        public TestingReportsLogsModel()
        {
        }

        #endregion

        #region Properties

        public override string Caption
        {
            get { return AddinSettings.GetApplicationName(Resources.TestingLogDebug_Title); }
        }

        #endregion
    }
}
