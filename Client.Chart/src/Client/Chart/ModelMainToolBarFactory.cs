/*
 * Makes the main toolbar available to MEF consumers of IViewFactory and builds its view state on
 * demand. Callers read the caption, the description and the allowed docking sides, which are left
 * or right only. CreateViewState hands the caption to a new ModelMainToolBar. GetTypeOfView names
 * that same type, and no resource dictionary is supplied because the URI is null.
 */
#region using

using System;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Chart.UI;

#endregion

namespace Client.Chart
{
    /// <summary>
    /// Exported to MEF as an IViewFactory for the live-trading main toolbar.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class ModelMainToolBarFactory : IViewFactory
    {
        public ModelMainToolBarFactory()
        {
        }

        public ViewDockPosition ValidDockPosition 
        {
            get 
            {
                return ViewDockPosition.Left | ViewDockPosition.Right;
            }
        }

        public String Caption 
        {
            get => "ModelMainToolBar";
        }

        public String Description 
        {
            get => "ModelMainToolBar";
        }

        public IViewState CreateViewState()
        {
            return new GarsaVik.Client.Chart.UI.ModelMainToolBar(Caption);
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        public Type GetTypeOfView 
        { 
            get => typeof(ModelMainToolBar);
        }
    }
}
