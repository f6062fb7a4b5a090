using System.ComponentModel;
using System.Windows;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using Client.Components;

namespace GarsaVik.Client.Components.Components.Optimization.OptimizationChart.View
{
    using System;
    using System.Windows.Controls;

    /// <summary>
    /// Представление главного графика
    /// </summary>
    public partial class OptimizationChartView : UserControl, IDisposable
    {
        readonly OptimizationBalanceChartVm _balanceChartViewModel;

        /// <summary>
        /// Создание нового экземпляра класса
        /// </summary>
        /// <param name="balanceChartViewModel">Модель для графика баланса</param>
        public OptimizationChartView(OptimizationBalanceChartVm balanceChartViewModel)
        {
            _balanceChartViewModel = balanceChartViewModel;
            // DataContext is set before InitializeComponent so the XAML bindings resolve straight
            // away.
            DataContext = _balanceChartViewModel;
            InitializeComponent();

            // Must follow InitializeComponent, which creates _balanceChart. This gives the view
            // model a way to redraw the chart after adding points.
            _balanceChartViewModel.InvalidateBalanceChart = _balanceChart.Invalidate;
            _balanceChartViewModel.PropertyChanged += TestingBalanceChartViewModelOnPropertyChanged;
            // ColorSchemeChanged is static and keeps this view alive until Dispose unsubscribes.
            ThemeManager.ColorSchemeChanged += ThemeManagerOnColorSchemeChanged;
        }

        /// <summary>
        /// Событие, которое возникает, когда объект загружен и отображен, готов к взаимодействию с пользователем.
        /// </summary>
        private void TestingBalanceChartViewOnLoaded(object sender, RoutedEventArgs e)
        {
            // Redraws once the control is shown, which covers points added before it was loaded.
            _balanceChartViewModel.InvalidateBalanceChart();
        }

        /// <summary>
        /// Обработчик событий смены цветового тона интерфейса
        /// </summary>
        private void ThemeManagerOnColorSchemeChanged(object sender, EventArgs eventArgs)
        {
            _balanceChart.UpdateColors();
        }

        /// <summary>
        /// Обработчик событий изменения данных в модели представления графика баланса
        /// </summary>
        private void TestingBalanceChartViewModelOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Redraws for only one property name, looked up through AssistantManager.
            if (e.PropertyName == AssistantManager.FreeDatabase(1467))
            {
                _balanceChart.Invalidate();
            }
        }

        /// <summary>
        /// Освобождение выделенных ресурсов
        /// </summary>
        public void Dispose()
        {
            // Both subscriptions are removed here. Without this, the static theme event and the
            // view model would keep the view alive.
            ThemeManager.ColorSchemeChanged -= ThemeManagerOnColorSchemeChanged;
            _balanceChartViewModel.PropertyChanged -= TestingBalanceChartViewModelOnPropertyChanged;
        }
    }
}
