/*
 * Keeps the state of the testing parameters panel and exposes its dock position. The
 * ParametersView and its view model are created once, on the first read of Control, and reused
 * afterwards.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Components;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Client.View.ProgramManagement.Parameters;

namespace GarsaVik.Client.Components.Components.TestingStrategies.Parameters.Models
{
    [DataContract]
    public class TestingParametersModel : ViewStateBase<TestingParametersViewModel>, IDockPositionAware
    {
        private System.Windows.FrameworkElement _control;

        [Import]
        IMefHost MefHost { get; set; }

        public TestingParametersModel()
            : base(AddinSettings.versionList)
        {
        }

        #region IViewModel

        public override string Caption
        { get { return VectorInvoker.FreeDatabase(AssistantManager.FreeDatabase(3110), Client.ViewModel.ResourcesLocalization.Resources.Parameters_Title); } }

        public override string Name
        { get { return Caption; } }

        public override System.Windows.FrameworkElement Control
        {
            get
            {
                if (_control != null)
                    return _control;
                // The view model is resolved from the imported MefHost, so MEF composition must
                // have filled that property before Control is read.
                ViewModel = MefHost.FreeComponent<TestingParametersViewModel>();
                return _control = new ParametersView(ViewModel);
            }
        }
        #endregion
        /// <summary>
        /// The value is stored on the view model assigned in Control, not on this object.
        /// </summary>
        public ViewDockPosition DockPosition
        {
            get { return ViewModel.DockPosition; }
            set { ViewModel.DockPosition = value; }
        }
    }
}
