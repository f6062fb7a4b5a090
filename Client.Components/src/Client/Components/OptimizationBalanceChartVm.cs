/*
 * Plots one chosen metric of each optimization pass as a point on a balance chart, with the pass's
 * iteration number as the X value. The points come from the imported optimization context. Its
 * results collection is replayed whenever the metric changes and is watched for later additions
 * and resets. A context menu of seven metric items drives SelectParameters, which records the
 * choice, syncs the check marks and calls Update to clear the chart and redraw it. Clicking a
 * point maps it back to its pass and stores that pass as the context's selected data.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Windows.Input;
using Common.UI;
using GarsaVik.Client.GFX.Charts;
using GarsaVik.Client.Components.Components.Optimization.OptimizationChart;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.ViewModel.Optimization;
using GarsaVik.Client.ViewModel.Optimization.OptimizationChart.ViewModels;
using GarsaVik.Client.ViewModel.Reports.BalanceChart;
using Client.Contracts;

namespace Client.Components
{
    using System;
    using System.Linq;

    /// <summary>
    /// Представление для раздела оптимизации
    /// </summary>
    public sealed class OptimizationBalanceChartVm : BalanceChartDataVm
    {
        /// <summary>
        /// Параметры оптимизации
        /// </summary>
        private ObservableCollection<ContextMenuItemViewModel> _parametersValues;
        private ICommand _selectParametersCommand;
        private ICommand _selectResultItemCommand;
        private ChartParameter _selectedChartParameter;
        private bool _isSelectParametersChecked;
        /// <summary>
        /// Replaced only through the OptimizationContext setter, which moves the collection
        /// subscription to the new context.
        /// </summary>
        private IOptimizationContext _optimizationContext;
        /// <summary>
        /// Assigned by the view. AddResultPoint calls it after every point, so it must be set
        /// before the first result is plotted.
        /// </summary>
        private Action _invalidateBalanceChart;
        /// <summary>
        /// Its setter raises no change notification, so Update raises one explicitly after
        /// assigning it.
        /// </summary>
        private string _selectedChartParameterContent;

        /// <summary>
        /// Создание нового экземпляра класса
        /// </summary>
        public OptimizationBalanceChartVm()
            : base(false)
        {
            // The lazily built menu marks only Profit as checked, so a new instance starts with
            // Profit selected. Property imports are set only after construction, so
            // OptimizationResults is null here and Update stops right after clearing the chart.
            var defaultChartParameter = ParametersValues.FirstOrDefault(p => p.IsChecked);
            // Выбранный по умолчанию пункт меню
            if (defaultChartParameter != null)
            {
                SelectParameters((ChartParameter)defaultChartParameter.CommandParameter);
            }
        }

        /// <summary>
        /// Обновление отображения графика
        /// </summary>
        internal Action InvalidateBalanceChart
        {
            get { return _invalidateBalanceChart; }
            set { _invalidateBalanceChart = value; }
        }

        /// <summary>
        /// Параметры оптимизации
        /// </summary>
        public ObservableCollection<ContextMenuItemViewModel> ParametersValues
        {
            get
            {
                // Built on first read and then kept. Each of the seven items shows the enum's
                // description, shares SelectParametersCommand and carries its ChartParameter as
                // the argument that SelectParameters receives.
                return _parametersValues ?? (_parametersValues = new ObservableCollection<ContextMenuItemViewModel>
                {
                    new ContextMenuItemViewModel { Content = EnumDescriptionConverter.Convert(ChartParameter.Profit), Command = SelectParametersCommand, CommandParameter = ChartParameter.Profit ,IsChecked = true},
                    new ContextMenuItemViewModel { Content = EnumDescriptionConverter.Convert(ChartParameter.TotalPositions), Command = SelectParametersCommand, CommandParameter = ChartParameter.TotalPositions },
                    new ContextMenuItemViewModel { Content = EnumDescriptionConverter.Convert(ChartParameter.DrawdownCurrency), Command = SelectParametersCommand, CommandParameter = ChartParameter.DrawdownCurrency },
                    new ContextMenuItemViewModel { Content = EnumDescriptionConverter.Convert(ChartParameter.DrawdownPercent), Command = SelectParametersCommand, CommandParameter = ChartParameter.DrawdownPercent },
                    new ContextMenuItemViewModel { Content = EnumDescriptionConverter.Convert(ChartParameter.ProfitRatio), Command = SelectParametersCommand, CommandParameter = ChartParameter.ProfitRatio },
                    new ContextMenuItemViewModel { Content = EnumDescriptionConverter.Convert(ChartParameter.CoefficientOfTrust), Command = SelectParametersCommand, CommandParameter = ChartParameter.CoefficientOfTrust },
                    new ContextMenuItemViewModel { Content = EnumDescriptionConverter.Convert(ChartParameter.Expectation), Command = SelectParametersCommand, CommandParameter = ChartParameter.Expectation }
                });
            }
        }

        /// <summary>
        /// Выбор параметра
        /// </summary>
        private ICommand SelectParametersCommand
        {
            get
            {
                // Created once and shared by all menu items. An item's CommandParameter arrives as
                // the ChartParameter argument of SelectParameters.
                return _selectParametersCommand ?? (_selectParametersCommand = new TypedCommand<ChartParameter>(SelectParameters, null));
            }
        }

        /// <summary>
        /// Выбор значения в рамках графика
        /// </summary>
        public ICommand SelectResultItemCommand
        {
            get
            {
                // The clicked PointSeriesItem is passed to SelectResultByTestingData, which
                // matches it to a pass by its X value.
                return _selectResultItemCommand ?? (_selectResultItemCommand = new TypedCommand<PointSeriesItem>(SelectResultByTestingData, null));
            }
        }

        /// <summary>
        /// Выбор результатов тестирования в соответствии с выбраной точкой
        /// </summary>
        private void SelectResultByTestingData(PointSeriesItem point)
        {
            // The chart's X value is the iteration number (see AddResultPoint), so a point maps
            // back to its pass. If no pass matches, SelectedData is set to null.
            var data = _optimizationContext.OptimizationResults.Where(x => x.IterationNumber == point.X).FirstOrDefault();
            _optimizationContext.SelectedData = data;
        }

        /// <summary>
        /// Выбор типа информации
        /// </summary>
        /// <param name="point">
        /// Тип отображаемой информации на графике
        /// </param>
        private void SelectParameters(ChartParameter point)
        {
            // Stored first because AddResultPoint reads SelectedChartParameter to decide which
            // value each point plots. Setting it after Update would redraw with the previous
            // metric.
            SelectedChartParameter = point;
            foreach (var item in ParametersValues)
            {
                // Only the item whose parameter equals the choice stays checked, and all others
                // are cleared.
                item.IsChecked = (ChartParameter)item.CommandParameter == point;
            }
            Update(point);

            // Set after the redraw, and it raises the IsSelectParametersChecked change
            // notification.
            IsSelectParametersChecked = false;
        }

        /// <summary>
        /// Обновление данных
        /// </summary>
        private void Update(ChartParameter point)
        {
            // Picks the localized label for the chosen metric. A value outside these seven cases
            // leaves the previous label in place.
            switch (point)
            {
                case ChartParameter.Profit:
                    SelectedChartParameterContent = OptimizationResources.Profit;
                    break;
                case ChartParameter.TotalPositions:
                    SelectedChartParameterContent = OptimizationResources.TotalPositions;
                    break;
                case ChartParameter.DrawdownCurrency:
                    SelectedChartParameterContent = OptimizationResources.DrawdownCurrency;
                    break;
                case ChartParameter.DrawdownPercent:
                    SelectedChartParameterContent = OptimizationResources.DrawdownPercent;
                    break;
                case ChartParameter.ProfitRatio:
                    SelectedChartParameterContent = OptimizationResources.ProfitRatio;
                    break;
                case ChartParameter.CoefficientOfTrust:
                    SelectedChartParameterContent = OptimizationResources.CoefficientOfTrust;
                    break;
                case ChartParameter.Expectation:
                    SelectedChartParameterContent = OptimizationResources.Expectation;
                    break;
            }
            // The SelectedChartParameterContent setter raises no notification, so it is raised
            // here once the label is set.
            OnPropertyChanged("SelectedChartParameterContent");

            //Cleat chert
            ClearAll();
            // The chart is cleared and its base data refilled before the replay, so points from
            // the previous metric never mix with the new ones.
            FillBalanceData(); 

            // Null while no context is imported, in which case the chart is left cleared.
            var originData = OptimizationResults;
            if (originData == null)
            {
                return;
            }

            //Update chart
            foreach (var optimizationResult in originData)
            {
                // Replays every existing pass under the newly selected metric. Each call also
                // refreshes and invalidates the chart.
                AddResultPoint(optimizationResult);
            }
        }

        /// <summary>
        /// Выбраный параметр
        /// </summary>
        public ChartParameter SelectedChartParameter
        {
            get
            {
                return _selectedChartParameter;
            }
            set
            {
                // Only stores and notifies. Syncing the menu checks and redrawing are done by
                // SelectParameters.
                _selectedChartParameter = value;
                OnPropertyChanged("SelectedChartParameter");
            }
        }

        /// <summary>
        /// Название выбранного параметра
        /// </summary>
        public string SelectedChartParameterContent
        {
            get
            {
                return _selectedChartParameterContent;
            }
            set
            {
                _selectedChartParameterContent = value;
            }
        }

        /// <summary>
        /// Отображена ли панель выбора значок
        /// </summary>
        public bool IsSelectParametersChecked
        {
            get
            {
                return _isSelectParametersChecked;
            }
            set
            {
                _isSelectParametersChecked = value;
                // When the panel opens, the check marks are reset to match SelectedChartParameter,
                // so the menu shows the current metric.
                if (_isSelectParametersChecked)
                {
                    foreach (var parameterItem in ParametersValues)
                    {
                        parameterItem.IsChecked = (ChartParameter)parameterItem.CommandParameter == SelectedChartParameter;
                    }
                }
                OnPropertyChanged("IsSelectParametersChecked");
            }
        }

        /// <summary>
        /// Оптимизация
        /// </summary>
        public ObservableCollection<OptimizationResultData> OptimizationResults
        {
            get
            {
                if (OptimizationContext != null)
                {
                    // Returns the context's own collection, the same instance the setter
                    // subscribes to.
                    return OptimizationContext.OptimizationResults;
                }

                return null;
            }
        }

        [Import]
        public IOptimizationContext OptimizationContext
        {
            get
            {
                return _optimizationContext;
            }
            set
            {
                // Detaches from the previous context's collection before switching, so a replaced
                // context no longer adds points to this chart.
                if (_optimizationContext != null)
                {
                    _optimizationContext.OptimizationResults.CollectionChanged -= OptimizationResults_CollectionChanged;
                }
                _optimizationContext = value;
                // From here on, every Add or Reset on the new context's results is routed to
                // OptimizationResults_CollectionChanged.
                _optimizationContext.OptimizationResults.CollectionChanged += OptimizationResults_CollectionChanged;
            }
        }

        private void OptimizationResults_CollectionChanged(System.Object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Reset are handled. Remove, Replace and Move notifications leave the
            // chart unchanged.
            switch (e.Action)
            {
                case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
                    // Only the first item of an Add notification is plotted, using the metric
                    // selected at that moment.
                    var result = (OptimizationResultData)e.NewItems[0];
                    AddResultPoint(result);
                    break;
                case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
                    //Cleat chert
                    ClearAll();
                    // A Reset only clears the chart and refills base data. No results are replayed
                    // here.
                    FillBalanceData();
                    break;
            }
        }

        /// <summary>
        /// Подключение
        /// </summary>
        private void AddResultPoint(OptimizationResultData dat)
        {
            var optimizationResultImpl = new OptimizationResultDataVm(dat);
            // Stays zero if SelectedChartParameter matches none of the cases below.
            var data = new decimal(0);
            switch (SelectedChartParameter)
            {
                case ChartParameter.Profit:
                    data = dat.Profit;
                    break;
                case ChartParameter.TotalPositions:
                    data = dat.DealsCount;
                    break;
                case ChartParameter.DrawdownCurrency:
                    data = dat.DrawdownCurrency;
                    break;
                case ChartParameter.DrawdownPercent:
                    data = dat.DrawdownPercent;
                    break;
                case ChartParameter.ProfitRatio:
                    data = dat.Profitability;
                    break;
                case ChartParameter.CoefficientOfTrust:
                    data = dat.CoefficientOfTrust;
                    break;
                case ChartParameter.Expectation:
                    data = dat.MathExpectation;
                    break;
            }
            // X is the iteration number, which SelectResultByTestingData uses to find the pass
            // again, and Y is the chosen metric converted to double. For example, with
            // DrawdownPercent selected and a pass numbered 7 whose DrawdownPercent is 12.5, the
            // point is (7, 12.5).
            var point = new PointSeriesItem(dat.IterationNumber, (double)data)
            { //Для поддержки тултипов
                ToolTip = optimizationResultImpl
            };

            //Add point
            AddPoint(point);

            // UpdateView and InvalidateBalanceChart run after every single point, so a full replay
            // in Update redraws once per pass.
            UpdateView();
            InvalidateBalanceChart();
        }

        /// <summary>
        /// Отключение
        /// </summary>
        protected override void OnDispose()
        {
            // Removes the subscription made by the OptimizationContext setter before base
            // disposal.
            if (_optimizationContext != null)
            {
                _optimizationContext.OptimizationResults.CollectionChanged -= OptimizationResults_CollectionChanged;
            }
            base.OnDispose();
        }
    }
}
