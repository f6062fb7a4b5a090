/*
 * Holds the state of the optimization chart document. On the first read of Control it asks MefHost
 * for an OptimizationBalanceChartVm, stores it as ViewModel and wraps it in an
 * OptimizationChartView, which hands the chart's invalidation delegate to the view model. The
 * control is cached, so the pair is built once per model.
 */
using System.Windows;
using System.Runtime.Serialization;
using System.ComponentModel.Composition;
using Client.Contracts;
using GarsaVik.Client.Components.Components.Optimization.OptimizationChart.View;
using GarsaVik.Client.Contracts;

namespace GarsaVik.Client.Components.Components.Optimization.OptimizationChart.Models
{
    /// <summary>
    /// Состояние
    /// </summary>
    [DataContract]
    sealed class OptimizationChartModel : ViewStateBase<global::Client.Components.OptimizationBalanceChartVm>
    {
        private FrameworkElement _control;

        public OptimizationChartModel()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        [Import]
        private IMefHost MefHost { get; set; }

        public override string Caption
        {
            get { return GarsaVik.Client.Components.ResourcesLocalization.Resources.OptimizationChart_Title ?? ""; }
        }

        public override string Name
        {
            get { return Caption; }
        }

        public override FrameworkElement Control
        {
            get
            {
                if (_control != null)
                {
                    return _control;
                }

                ViewModel = MefHost.FreeComponent<global::Client.Components.OptimizationBalanceChartVm>();

                // The view is built right after the view model is obtained because it supplies the
                // InvalidateBalanceChart delegate that every plotted point calls.
                return _control= new OptimizationChartView(ViewModel);
            }
        }
    }
}
