/*
 * Declares MEF-exported view factories, each of which supplies a caption, a description and the
 * dock positions its panel may take. When asked for a view state, each factory builds a new model,
 * hands it to the imported host's ShowResource and returns it. MefHost is filled by composition
 * through the Import attribute, so CreateViewState depends on composition having run first. The
 * position-watch factory inherits everything except model creation and view type from
 * PositionWatchFactoryBase.
 */
using System;
using System.ComponentModel.Design;
using GarsaVik.Client.Contracts;
using Client.Contracts;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.Quotes.Grouping;
using GarsaVik.Client.Components.ViewModels;


namespace Client.Components
{
    #region ModelReportsFactory

    /// <summary>
    /// The export under IViewFactory lets composition discover this factory together with the
    /// others in this file.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IViewFactory))]
    public sealed class ModelReportsFactory : IViewFactory
    {
        /// <summary>
        /// The reports panel may only open as a document, while the factories below allow only side
        /// docking.
        /// </summary>
        public ViewDockPosition ValidDockPosition
        {
            get { return ViewDockPosition.Document; }
        }

        public string Caption
        {
            // Caption and Description return the same text, built by CreateTitle on the resource
            // shown here.
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.PositionWatchFactory_PositionWatchView.CreateTitle(); }
        }

        public string Description
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.PositionWatchFactory_PositionWatchView.CreateTitle(); }
        }
     

        public IViewState CreateViewState()
        {
            // The factory's caption is passed into the model, so the model carries this factory's
            // title.
            var newPlane = new GarsaVik.Client.Components.Models.Reports.ModelReports(Caption);
            // Every call creates a new model, and the host receives it before the caller does.
            MefHost.ShowResource(newPlane);
            return newPlane;
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        /// <summary>
        /// This is the same type that CreateViewState instantiates, so the reported view type
        /// matches the created state.
        /// </summary>
        public Type GetTypeOfView
        {
            get { return typeof(GarsaVik.Client.Components.Models.Reports.ModelReports); }
        }

        #region Члены MEF

        /// <summary>
        /// This property is private and set only by composition, so it stays null until the factory
        /// has been composed.
        /// </summary>
        [System.ComponentModel.Composition.Import]
        private IMefHost MefHost { get; set; }

        #endregion
    }

    #endregion

    #region ModelIndicatorsFactory

    [System.ComponentModel.Composition.Export(typeof(IViewFactory))]
    public sealed class ModelIndicatorsFactory : IViewFactory
    {
        public ViewDockPosition ValidDockPosition
        {
            // The combined flags allow docking on the left or the right side, but not as a
            // document.
            get { return ViewDockPosition.Left | ViewDockPosition.Right; }
        }

        public string Caption
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.IndicatorsFactory_IndicatorsView; }
        }

        public string Description
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.IndicatorsFactory_IndicatorsView; }
        }

        public IViewState CreateViewState()
        {
            // As in the other factories, a fresh model is created for each call and shown through
            // the host.
            var frontPlane = new GarsaVik.Client.Components.Models.ModelIndicators();
            MefHost.ShowResource(frontPlane);
            return frontPlane;
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        public Type GetTypeOfView
        {
            get { return typeof(GarsaVik.Client.Components.Models.ModelIndicators); }
        }

        #region Члены MEF

        [System.ComponentModel.Composition.Import]
        private IMefHost MefHost { get; set; }

        #endregion
    }
    #endregion

    #region ModelMarketWatchFactory

    [System.ComponentModel.Composition.Export(typeof(IViewFactory))]
    public sealed class ModelMarketWatchFactory : IViewFactory
    {
        public ViewDockPosition ValidDockPosition
        {
            // The market watch uses the same left-or-right docking rule as the indicators panel.
            get { return ViewDockPosition.Left | ViewDockPosition.Right; }
        }

        public string Caption
        {
            get
            {
                return GarsaVik.Client.Components.ResourcesLocalization.Resources.MarketWatchFactory_MarketWatchView;
            }
        }

        public string Description
        {
            get
            {
                return GarsaVik.Client.Components.ResourcesLocalization.Resources.MarketWatchFactory_MarketWatchView;
            }
        }

        public IViewState CreateViewState()
        {
            // Unlike the reports model, this model takes no caption argument.
            var marketWatch = new GarsaVik.Client.Components.Models.ModelMarketWatch();
            MefHost.ShowResource(marketWatch);
            return marketWatch;
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        public Type GetTypeOfView
        {
            get { return typeof(GarsaVik.Client.Components.Models.ModelMarketWatch); }
        }

        #region Члены MEF

        [System.ComponentModel.Composition.Import]
        private IMefHost MefHost { get; set; }

        #endregion
    }

    #endregion

    #region ModelPositionWatchFactory

    /// <summary>
    /// Exported factory for the position-watch panel. Only model creation and view type are
    /// overridden, and all other members come from PositionWatchFactoryBase.
    /// </summary>
    [System.ComponentModel.Composition.Export(typeof(IViewFactory))]
    public sealed class ModelPositionWatchFactory : PositionWatchFactoryBase
    {
        public override IViewState CreateViewState()
        {
            // This is the only override besides GetTypeOfView. The inherited MefHost must already
            // be composed, because it receives the new model before the model is returned.
            var result = new GarsaVik.Client.Components.Models.ModelPositionWatch();
            MefHost.ShowResource(result);
            return result;
        }

        public override Type GetTypeOfView
        {
            get { return typeof(GarsaVik.Client.Components.Models.ModelPositionWatch); }
        }
    }

    #endregion
}
