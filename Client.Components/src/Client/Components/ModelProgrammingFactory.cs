using System;
using System.ComponentModel.Composition;
using GarsaVik.Client.Components.Models.Programming;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.View.Programming;
using Model;

namespace Client.Components
{
    /// <summary>
    /// Фабрика окна Programming.
    /// </summary>
    [Export(typeof(IViewFactory))]
    public sealed class ModelProgrammingFactory : IViewFactory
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
            // This panel opens in the document area rather than in a side pane.
            get { return ViewDockPosition.Document; }
        }

        /// <summary>
        /// Заголовок панели
        /// </summary>
        public string Caption
        {
            // Caption and Description use the same lookup key, so they always show the same text.
            get { return AssistantManager.FreeDatabase(5570); }
        }

        /// <summary>
        /// Описание панели
        /// </summary>
        public string Description
        {
            get { return AssistantManager.FreeDatabase(5570); }
        }

        /// <summary>
        /// Получить состояние панели
        /// </summary>
        /// <returns></returns>
        public IViewState CreateViewState()
        {
            // Every call creates a new programming state.
            ModelProgramming result = new ModelProgramming();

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
            get { return typeof(ModelProgramming); }
        }
    }
}
