/*
 * Registers the testing trade panel with the host. It reuses PositionWatchFactoryBase and
 * overrides only the caption, description, view type and the state it creates.
 */
using System;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.TestingStrategies.Trade.Models;
using GarsaVik.Client.Contracts;

namespace Client.Components
{
    /// <summary>
    /// Exported as IViewFactory so MEF discovers this panel factory.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class TestingTradeModelFactory : PositionWatchFactoryBase
    {
        public override string Caption
        {
            // Combines AssistantManager.FreeDatabase(3110) with the base caption through
            // VectorInvoker.FreeDatabase.
            get { return VectorInvoker.FreeDatabase(AssistantManager.FreeDatabase(3110), base.Caption); }
        }

        public override string Description
        {
            get { return AssistantManager.FreeDatabase(4566); }
        }

        public override Type GetTypeOfView
        {
            get { return BookmarkSet.FreeDatabase(SymbolHelper.FreeComponent()); }
        }

        public override IViewState CreateViewState()
        {
            // A new model is made on each call, and the MefHost used here comes from the base
            // class.
            var model = new TestingTradeModel();
            MefHost.ShowResource(model);
            return model;
        }
    }
}
