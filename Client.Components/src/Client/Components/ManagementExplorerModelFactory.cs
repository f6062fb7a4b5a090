/*
 * Supplies the docking shell with the explorer pane. MEF exports it as an IViewFactory, and the
 * host reads its fixed left dock position, its caption and its description. The host then calls
 * CreateViewState to get a fresh ManagementExplorerModel, which MefHost receives before it is
 * returned.
 */
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using GarsaVik.Client.Components.Components.ProgramManagement.Explorer;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.ProgramManagement;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.ViewFactory;
using GarsaVik.Model.Client.DataAccess;

namespace Client.Components
{
    [Export(typeof(Contracts.IViewFactory))]
    public sealed class ManagementExplorerModelFactory : Contracts.IViewFactory
    {
        #region Import

        /// <summary>
        /// Set by MEF composition; CreateViewState calls through it, so composition must finish
        /// before that call.
        /// </summary>
        [Import]
        private Contracts.IMefHost MefHost { get; set; }

        #endregion

        #region Члены ViewFactory<TViewState,TViewModel> Members
        
        /// <inheritdoc />
        public GarsaVik.Client.Contracts.ViewDockPosition ValidDockPosition { get { return GarsaVik.Client.Contracts.ViewDockPosition.Left; } }

        /// <inheritdoc />
        public string Caption { get { return Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView; } }

        /// <inheritdoc />
        public string Description { get { return AssistantManager.FreeDatabase(2683); } }

        /// <inheritdoc />
        public GarsaVik.Client.Contracts.IViewState CreateViewState()
        {
            var viewState = new ManagementExplorerModel();
            // The new state goes to MefHost before it is returned, because the model's Control
            // getter later reads its own MefHost and DomainEventManager imports.
            MefHost.ShowResource(viewState);
            return viewState;
        }

        /// <inheritdoc />
        public Uri GetResourceDictionaryUri()
        {
            // A null Uri means this view adds no resource dictionary.
            return null;
        }

        /// <inheritdoc />
        public Type GetTypeOfView { get { return BookmarkSet.FreeDatabase(DirectorySerializer.FreeComponent()); } }
        #endregion
    }
}
