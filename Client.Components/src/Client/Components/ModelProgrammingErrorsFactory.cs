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
    /// Фабрика окна Programming errors.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class ModelProgrammingErrorsFactory : IViewFactory
    {
        #region Import Mef-components

        /// <summary>
        /// Диалоговый хост.
        /// </summary>
        [Import]
        private IMefHost MefHost { get; set; }
        #endregion

        /// <summary>
        /// Возможное положение на компоновщике
        /// </summary>
        public ViewDockPosition ValidDockPosition
        {
            // This panel is offered only at the bottom dock position.
            get { return ViewDockPosition.Bottom; }
        }

        /// <summary>
        /// Заголовок панели
        /// </summary>
        public string Caption
        {
            // The caption is the localized errors-view resource. The description comes from a
            // separate lookup.
            get { return Resources.ProgrammingErrorsFactory_ProgrammingErrorView; }
        }

        /// <summary>
        /// Описание панели
        /// </summary>
        public string Description
        {
            get { return AssistantManager.FreeDatabase(5549); }
        }

        /// <summary>
        /// Получить состояние панели
        /// </summary>
        /// <returns></returns>
        public IViewState CreateViewState()
        {
            // Every call creates a new programming errors state.
            ModelProgrammingErrors result = new ModelProgrammingErrors();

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
            get { return typeof(ModelProgrammingErrors); }
        }
    }
}
