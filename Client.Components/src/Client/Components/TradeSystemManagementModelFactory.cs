/*
 * Registers the trade system management panel with the host as a floating view. For each view
 * state request it creates a new TradeSystemManagementModel and hands it to MefHost.ShowResource
 * first.
 */
using System;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.ProgramManagement.Systems.Models;
using GarsaVik.Client.Contracts;

namespace Client.Components
{
    /// <summary>
    /// Управление торговыми системами
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class TradeSystemManagementModelFactory : IViewFactory
    {
        /// <summary>
        /// MEF composition sets this, and it stays null until then, so CreateViewState depends on
        /// composition having run.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }

        public ViewDockPosition ValidDockPosition { get { return ViewDockPosition.Floating; } }

        #region IViewModel

        public string Caption
        {
            // Caption and Description both read the same AssistantManager.FreeDatabase(4778)
            // entry, so they always match.
            get { return AssistantManager.FreeDatabase(4778); }
        }

        public string Description
        {
            get { return AssistantManager.FreeDatabase(4778); }
        }

        public IViewState CreateViewState()
        {
            TradeSystemManagementModel model = new TradeSystemManagementModel();
            MefHost.ShowResource(model);
            return model;
        }

        public Uri GetResourceDictionaryUri()
        {
            // Returns null, so this view adds no resource dictionary.
            return null;
        }

        public Type GetTypeOfView
        {
            get
            {
                return BookmarkSet.FreeDatabase(MenuInfo.FreeComponent());
            }
        }

        #endregion
    }
}
