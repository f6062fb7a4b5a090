using System;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.Models;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.Contracts;

namespace Client.Components
{
    [Export(typeof(IViewFactory))]
    public sealed class ImmediateExecutionModelFactory : IViewFactory
    {
        #region Constructors

        public ImmediateExecutionModelFactory()
        {
        }

        [Import]
        private IMefHost MefHost { get; set; }

        public ViewDockPosition ValidDockPosition
        {
            get
            {
                return ViewDockPosition.Left;
            }
        }

        public string Caption
        {
            get
            {
                return Resources.ImmediateExecution_Title;
            }
        }

        public string Description
        {
            get
            {
                return AssistantManager.FreeDatabase(1);
            }
        }

        public IViewState CreateViewState()
        {
            var model = new ImmediateExecutionModel();
            MefHost.ShowResource(model);
            return model;
        }
        #endregion

        public Uri GetResourceDictionaryUri()
        {
            return null;
        }

        public Type GetTypeOfView
        {
            get
            {
                return BookmarkSet.FreeDatabase(ActivityType.FreeComponent());
            }
        }
    }
}
