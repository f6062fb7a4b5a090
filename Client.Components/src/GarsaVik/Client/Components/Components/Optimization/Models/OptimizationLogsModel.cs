/*
 * Supplies the optimization logs view state by plugging OptimizationLogsViewModel into
 * BaseLogsModel, which creates the view model and view and keeps the layout. It overrides only the
 * caption, with an empty-string fallback.
 */
using System.Windows;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Components.Models;
using GarsaVik.Client.Components.Views;
using GarsaVik.Client.ViewModel.Optimization;

namespace GarsaVik.Client.Components.Components.Optimization.Models
{
    [DataContract]
    sealed class OptimizationLogsModel : BaseLogsModel<OptimizationLogsViewModel>
    {
        public OptimizationLogsModel()
        {
        }

        /// <summary>
        /// Заголовок компонента.
        /// </summary>
        public override string Caption
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.TestingLogDebug_Title ?? ""; }
        }
    }
}
