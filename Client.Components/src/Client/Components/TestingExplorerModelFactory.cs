using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Components.TestingStrategies.Explorer;
using Client.Contracts;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.Testing;
using Model;

namespace Client.Components
{
    /// <summary>
    /// Exported to MEF as IViewFactory so the host can discover this panel factory.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class TestingExplorerModelFactory : IViewFactory
    {
        #region Import Mef-components
        [Import]
        private IMefHost MefHost { get; set; }
        #endregion

        #region Constructor
        public TestingExplorerModelFactory()
        {
        }
        #endregion

        /// <summary>
        /// Возможное положение на компоновщике
        /// </summary>
        public ViewDockPosition ValidDockPosition
        {
            // This panel is offered only at the left dock position.
            get { return ViewDockPosition.Left; }
        }

        /// <summary>
        /// Заголовок панели
        /// </summary>
        public string Caption
        {
            // TestingExplorerModel.Caption builds the identical text. Change both together or the
            // two captions will differ.
            get { return AssistantManager.FreeDatabase(3110) + Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView; }
        }

        /// <summary>
        /// Описание панели
        /// </summary>
        public string Description
        {
            get { return AssistantManager.FreeDatabase(5376); }
        }

        /// <summary>
        /// Получить состояние панели
        /// </summary>
        /// <returns></returns>
        public IViewState CreateViewState()
        {
            // Every call creates a new state object.
            TestingExplorerModel result = new TestingExplorerModel();

            // The state is passed to MefHost.ShowResource before it is returned. Its Control
            // getter reads the imported members.
            MefHost.ShowResource(result);

            return result;
        }

        /// <summary>
        /// Получить иконку окна
        /// </summary>
        public Uri GetResourceDictionaryUri()
        {
            // No icon is supplied.
            return null;
        }

        /// <summary>
        /// Получить тип представления
        /// </summary>
        public Type GetTypeOfView
        {
            get { return typeof(TestingExplorerModel); }
        }
    }
}
