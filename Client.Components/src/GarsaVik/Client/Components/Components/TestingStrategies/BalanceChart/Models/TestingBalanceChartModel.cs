/*
 * Saved state of the testing balance chart panel, created by
 * TestingBalanceChartModelFactory.CreateViewState. On the first read of Control it resolves a
 * TestingBalanceChartVm from the MEF host and wraps it in a TestingBalanceChartView. Caption is
 * built with the same calls as the factory's caption.
 */
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using System.Windows;
using GarsaVik.Client.Contracts;

namespace GarsaVik.Client.Components.Components.TestingStrategies.BalanceChart.Models
{
    [DataContract]
    internal sealed class TestingBalanceChartModel : ViewStateBase<global::Client.Components.TestingBalanceChartVm>
    {
        /// <summary>
        /// Представление модели.
        /// </summary>
        private FrameworkElement _control;

        public TestingBalanceChartModel()
            : base(global::Client.Components.AddinSettings.versionList)
        {
        }

        /// <summary>
        /// Контейнер MEF.
        /// </summary>
        [Import]
        private global::Client.Contracts.IMefHost MefHost { get; set; }

        /// <summary>
        /// Заголовок представления.
        /// </summary>
        public override string Caption
        {
            // This is kept identical to TestingBalanceChartModelFactory.Caption, which names the same panel.
            get { return global::Client.Components.VectorInvoker.FreeDatabase(global::Client.Components.AssistantManager.FreeDatabase(3110), GarsaVik.Client.Components.ResourcesLocalization.Resources.TestingBalanceChart_Title); }
        }

        /// <summary>
        /// Заголовок представления.
        /// </summary>
        public override string Name
        {
            // The name shown in the docking menu is the caption itself.
            get { return Caption; }
        }

        /// <summary>
        /// Представление.
        /// </summary>
        public override FrameworkElement Control
        {
            get
            {
                // Built lazily, once; later reads return the cached control and keep the same view
                // model.
                if (_control == null)
                {
                    // The factory hands the new model to MefHost.ShowResource before returning it,
                    // ahead of any read of Control here.
                    ViewModel = global::Client.Contracts.MefHostExtensions.FreeComponent<global::Client.Components.TestingBalanceChartVm>(MefHost);
                    _control = new Views.TestingBalanceChartView(ViewModel);
                }

                return _control;
            }
        }
    }
}
