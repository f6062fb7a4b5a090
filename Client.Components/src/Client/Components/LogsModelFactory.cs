namespace Client.Components
{
    using System;
    using System.ComponentModel.Composition;

    using GarsaVik.Client.Components.Components.MarketAnalysis.Logs.Models;
    using GarsaVik.Client.Components.ResourcesLocalization;
    using GarsaVik.Client.Contracts;

    using Client.Contracts;

    /// <summary>
    /// Base for the log pane factories, docked bottom or top. By itself it makes the market
    /// analysis log pane; subclasses give their own caption, model type and creation.
    /// </summary>
    public abstract class LogsModelFactory : IViewFactory
    {
        [Import]
        protected IMefHost MefHost { get; set; }

        public ViewDockPosition ValidDockPosition
        {
            get { return ViewDockPosition.Bottom | ViewDockPosition.Top; }
        }

        public virtual string Caption
        {
            get { return Resources.LogsFactory_LogsView; }
        }

        public virtual string Description
        {
            get { return Caption; }
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        /// <summary>
        /// A new model per call, passed through MefHost.ShowResource before it is returned. Its
        /// type must match GetTypeOfView.
        /// </summary>
        public virtual IViewState CreateViewState()
        {
            var model = new LogsModel();
            MefHost.ShowResource(model);
            return model;
        }

        public virtual Type GetTypeOfView
        {
            get { return typeof(LogsModel); }
        }
    }
}
