/*
 * Gives the docking host the market watch panel, docked at the bottom, captioned from the
 * component resources and with an empty description. CreateViewState creates a
 * ModelManagementMarketWatch, passes it through the imported MEF host's ShowResource, and returns
 * it. The factory keeps no state of its own, so each call yields a separate panel state.
 */
using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Views;
using Client.Contracts;
using Client.Localization;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Components.Components.ProgramManagement.MarketWatch;


namespace Client.Components
{
    /// <summary>
    /// Exported as IViewFactory so the docking host can find it. It creates the market watch
    /// panel, docked at the bottom, with MarketWatchView as its view type.
    /// </summary>
    [Export(typeof (IViewFactory))]
    public sealed class ModelManagementMarketWatchFactory : IViewFactory
   {
       #region Import Properties
       
       /// <summary>
       /// Set by MEF composition. It is needed before CreateViewState runs.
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
           get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.MarketWatchFactory_MarketWatchView; }
       }

       public string Description
       {
           get { return string.Empty; }
       }

       #endregion

       #region Methods

       public IViewState CreateViewState()
       {
           var viewState = new ModelManagementMarketWatch();
           // The instance is shown through the host first and then returned to the caller.
           MefHost.ShowResource(viewState);
           return viewState;
       }
        
        public Uri GetResourceDictionaryUri()
        {
            // The factory has no resource dictionary to contribute.
            return null;
        }

       public Type GetTypeOfView
       {
           get
           {
               // Reports the model type, the same class that CreateViewState instantiates.
               return typeof(ModelManagementMarketWatch);
           }
       }
       #endregion

       #endregion
   }
}
