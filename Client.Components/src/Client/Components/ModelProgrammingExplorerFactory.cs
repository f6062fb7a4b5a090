using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Models.Programming;
using Client.Contracts;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.Programming;
using Model;

namespace Client.Components
{
    /// <summary>
    /// Фабрика окна Programming Explorer.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class ModelProgrammingExplorerFactory : IViewFactory
    {
        #region Import Mef-components

        /// <summary>
        /// Диалоговый хост.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }
        #endregion

        /// <summary>
        /// Возможное положение на комповщике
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
            // The caption is the resource alone. TestingExplorerModelFactory puts looked-up text in front of the
            // same resource, which keeps the two captions distinct.
            get { return Resources.ProgrammingExplorerFactory_ProgrammingExplorerStrategyView; }
        }

        /// <summary>
        /// Описание панели
        /// </summary>
        public string Description
        {
            get { return AssistantManager.FreeDatabase(5514); }
        }

        /// <summary>
        /// Получить состояние панели
        /// </summary>
        /// <returns></returns>
        public IViewState CreateViewState()
        {
            // Every call creates a new programming explorer state.
            ModelProgrammingExplorer result = new ModelProgrammingExplorer();

            // The state is passed to MefHost.ShowResource before it is returned to the host.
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
            get { return typeof(ModelProgrammingExplorer); }
        }
    }
}
