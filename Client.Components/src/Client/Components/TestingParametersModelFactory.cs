/*
 * Supplies the host with the testing parameters panel: its caption, description, right-side dock
 * position and view type. It also creates the panel's state object on demand. CreateViewState
 * builds a new TestingParametersModel on each call and passes it to MefHost.ShowResource before
 * returning it.
 */
using System;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.TestingStrategies.Parameters.Models;
using GarsaVik.Client.Contracts;

namespace Client.Components
{
    /// <summary>
    /// Параметры
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class TestingParametersModelFactory : IViewFactory
    {
        /// <summary>
        /// MEF fills this through the import, and CreateViewState reads it.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }

        public ViewDockPosition ValidDockPosition { get { return ViewDockPosition.Right; } }

        #region IViewModel

        public string Caption
        {
            get { return VectorInvoker.FreeDatabase(AssistantManager.FreeDatabase(3110), GarsaVik.Client.ViewModel.ResourcesLocalization.Resources.Parameters_Title); }
        }

        public string Description
        {
            get { return AssistantManager.FreeDatabase(4741); }
        }

        public IViewState CreateViewState()
        {
            TestingParametersModel model = new TestingParametersModel();
            MefHost.ShowResource(model);
            return model;
        }

        public Uri GetResourceDictionaryUri()
        {
            // No resource dictionary URI is supplied for this view.
            return null;
        }

        public Type GetTypeOfView
        {
            get
            {
                return BookmarkSet.FreeDatabase(ConnectionScope.FreeComponent());
            }
        }

        #endregion
    }
}
