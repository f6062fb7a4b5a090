/*
 * Works the same way as the main-toolbar factory but for the tester toolbar. Its fixed caption and
 * description go to MEF consumers of IViewFactory, and docking is limited to left or right.
 * CreateViewState builds a ModelTesterMainToolBar with that caption. GetTypeOfView reports the
 * same type, and the null URI means no extra resource dictionary is merged.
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
    /// Exported to MEF as an IViewFactory; it describes the testing toolbar view and creates
    /// it.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class ModelTesterMainToolBarFactory : IViewFactory
    {
        public ModelTesterMainToolBarFactory()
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
            get => "ModelTesterMainToolBar";
        }

        public String Description 
        {
            get => "ModelTesterMainToolBar";
        }

        public IViewState CreateViewState()
        {
            return new GarsaVik.Client.Chart.UI.ModelTesterMainToolBar(Caption);
        }

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        public Type GetTypeOfView 
        { 
            get => typeof(ModelTesterMainToolBar);
        }
    }
}
