/*
 * Supplies the docking host with the strategy parameters panel, which has a fixed bottom dock
 * position, a localized caption, an empty description and no resource dictionary. CreateViewState
 * builds a new ManagementParametersModel, passes it to the imported host's ShowResource, and
 * returns that same instance. The host import must therefore be composed before the factory is
 * asked for a view state.
 */
using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.View.ProgramManagement.Parameters;
using Client.Contracts;
using Client.Localization;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Components.Components.ProgramManagement.Parameters.Models;
using GarsaVik.Client.ViewModel.ResourcesLocalization;


namespace Client.Components
{
    /// <summary>
    /// Exported as IViewFactory for the docking host. It creates the strategy parameters panel,
    /// docked at the bottom, with ParametersView as its view type.
    /// </summary>
    [Export(typeof (IViewFactory))]
    public sealed class ManagementParametersModelFactory : IViewFactory
    {
        #region Import Properties

        /// <summary>
        /// Filled by MEF composition. CreateViewState is the only member that uses it.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }


        #endregion

        #region IViewStateProvider Members

        #region Properties

        public ViewDockPosition ValidDockPosition
        {
            get { return ViewDockPosition.Bottom; }
        }

        public string Caption
        {
            get { return Resources.Parameters_ATSManagment_Title; }
        }

        public string Description
        {
            get { return string.Empty; }
        }

        #endregion

        #region Methods

        public IViewState CreateViewState()
        {
            var viewState = new ManagementParametersModel();

            // The state object is handed to the host before the caller receives it.
            MefHost.ShowResource(viewState);

            return viewState;
        }

        public Uri GetResourceDictionaryUri()
        {
            // The factory adds no resource dictionary, so callers get null.
            return null;
        }

        public Type GetTypeOfView
        {
            get
            {
                // Reports ManagementParametersModel, the same type that CreateViewState creates.
                return typeof (ManagementParametersModel);
            }
        }

        #endregion

        #endregion
    }
}
