/*
 * Builds the series a balance chart binds to. These are a balance line from closed positions and
 * money transfers, a parallel lots series, a line from the first to the last balance, a zero axis
 * shown only when values go both above and below zero, and an equity band comparing balance with
 * simulated equity. FillBalanceData, or its empty overload followed by AddPoint, supplies Points.
 * GetEquityData then reads Points to place the equity values, after an exit analysis run behind
 * period and progress dialogs. Setting Points or ResultLine raises no change notification, so
 * UpdateView announces both and requests a render.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using GarsaVik.Client.GFX.Charts;
using GarsaVik.Client.LayoutControls.Tools.Mathematica;
using Common.UI;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.Client.Trade;
using GarsaVik.Model.Trade;
using Model;
using Model.Client;
using Visibility = System.Windows.Visibility;
using System.Globalization;

namespace GarsaVik.Client.ViewModel.Reports.BalanceChart
{
    public abstract class BalanceChartDataVm : ViewModelBase, IBalanceChartData
    {
        #region Fields

        private bool _lotsIsVisible;

        /// <summary>
        /// Mutable list that AddPoint appends to. After either FillBalanceData call it is the same
        /// collection Points exposes, so appended items appear in Points without reassigning it.
        /// </summary>
        private Collection<PointSeriesItem> _points;
        private IReadOnlyList<PointSeriesItem> _pointsReadOnly;
        private IList<PointSeriesItem> _lots;
        private IList<RangeSeriesItem> _equityArea;
        private IList<PointSeriesItem> _resultLine;
        private IList<PointSeriesItem> _axisX;

        #endregion

        #region ctor

        protected BalanceChartDataVm(bool isLotVisible = false)
        {
            // The field starts false, so passing false makes the setter return early and no render
            // is requested from the constructor.
            LotsIsVisible = isLotVisible;
        }

        #endregion

        #region Public properties

        public bool LotsIsVisible
        {
            get { return _lotsIsVisible; }
            set
            {
                // Only a real change notifies and triggers RenderBalanceChart.
                if (_lotsIsVisible == value)
                    return;
                _lotsIsVisible = value;
                OnPropertyChanged("LotsIsVisible");
                RenderBalanceChart();
            }
        }

        /// <summary>
        /// Необходимо, что бы в тултнике отображалось поле баланас
        /// </summary>
        public IReadOnlyList<PointSeriesItem> Points
        {
            get
            {
                return _pointsReadOnly;
            }

            set
            {
                // Assigning the same list instance again does nothing, including no result-line
                // update; AddPoint calls UpdateBalanceResultLine itself for that reason.
                if (Equals(value, _pointsReadOnly))
                    return;
                _pointsReadOnly = value;
                // No PropertyChanged is raised here; bound views learn of new points only when
                // UpdateView raises "Points".
                UpdateBalanceResultLine();
            }
        }

        public IList<PointSeriesItem> Lots
        {
            get { return _lots; }
            set
            {
                if (Equals(value, _lots))
                    return;
                _lots = value;
                OnPropertyChanged("Lots");
            }
        }

        public IList<RangeSeriesItem> EquityArea
        {
            get { return _equityArea; }
            set
            {
                if (Equals(value, _equityArea))
                    return;
                _equityArea = value;
                OnPropertyChanged("EquityArea");
            }
        }

        public IList<PointSeriesItem> ResultLine
        {
            get
            {
                return _resultLine;
            }

            set
            {
                if (Equals(value, _resultLine))
                    return;
                _resultLine = value;
                // AxisX is a zero line spanning the X of the result line's two ends, kept only
                // when the data has both losses and profits. For example, balances -50 and 120
                // give an axis from (first X, 0) to (last X, 0), while all-positive or
                // all-negative data sets it to null. EquityArea is read as it stands at this
                // moment.
                if (Points != null)
                {
                    var hasLoss = Points.Any(x => x.Y < 0) ||
                                  (EquityArea != null && EquityArea.Any(x => x.Y < 0 || x.Y2 < 0));

                    if (hasLoss)
                    {
                        var hasProfit = Points.Any(x => x.Y > 0) ||
                                        (EquityArea != null && EquityArea.Any(x => x.Y > 0 || x.Y2 > 0));
                        if (hasProfit)
                        {
                            // Reads the new line's first two items. UpdateBalanceResultLine always
                            // supplies exactly two, and a null value only reaches this code when
                            // Points is also null.
                            var axisXPoints = new List<PointSeriesItem>
                            {
                                new PointSeriesItem(_resultLine[0].X, 0),
                                new PointSeriesItem(_resultLine[1].X, 0)
                            };
                            AxisX = axisXPoints;
                            return;
                        }
                    }
                }
                AxisX = null;
            }
        }

        public IList<PointSeriesItem> AxisX
        {
            get
            {
                return _axisX;
            }

            // Private setter: AxisX is only ever derived from the ResultLine setter.
            private set
            {
                if (Equals(_axisX, value))
                    return;
                _axisX = value;
                OnPropertyChanged("AxisX");
            }
        }

        public void AddPoint(PointSeriesItem point)
        {
            // Without a balance series the point is dropped and the result line and axis are
            // cleared instead.
            if (Points == null)
            {
                ResultLine = null;
                return;
            }

            _points.Add(point);
            UpdateBalanceResultLine();
        }

        /// <summary>
        /// Connects the first and last balance points. For example, Y values 1050, 1030 and 1100 at
        /// X 0..2 give a line from (0,1050) to (2,1100). With a single point, both ends are the
        /// same item.
        /// </summary>
        private void UpdateBalanceResultLine()
        {
            if (Points == null)
                return;
            ResultLine = new Collection<PointSeriesItem>
                         {
                             Points[0],
                             Points[Points.Count - 1]
                         };
        }

        #endregion

        #region Protected methods
        protected void ClearChartData()
        {
            // Points is cleared before ResultLine so the ResultLine setter sees no points, skips
            // the axis calculation that indexes the line, and just clears AxisX.
            Points = null;
            Lots = null;
            _points = null;
            ResultLine = null;
            EquityArea = null;
        }

        /// <summary>
        /// Starts an empty balance series for incremental filling via AddPoint. The backing field
        /// is assigned directly, so the Points setter's result-line update does not run on an empty
        /// list.
        /// </summary>
        protected void FillBalanceData()
        {
            _points = new Collection<PointSeriesItem>();
            _pointsReadOnly = _points;
        }

        /// <summary>
        /// Заполняет динамически коллекции для графиков открытыми и закрытыми позициями
        /// добавляя к ним данные нового(переданного) закрытого позиционного контракта.
        /// Все вычисления ведутся для пользователя без триал-режима.
        /// </summary>
        protected void FillBalanceData(IList<BitmapConverterFunctionType> closedPositions, decimal initDeposi, Func<decimal, BitmapConverterFunctionType, decimal> addProfitStrategy, string valueStringFormat = "n2")
        {
            // Empty or null input wipes every series rather than leaving earlier data on the
            // chart.
            if (closedPositions == null || closedPositions.Count == 0)
            {
                ClearChartData();
                return;
            }
            _points = new Collection<PointSeriesItem>();

            var lots = new Collection<PointSeriesItem>();

            // Running balance: the caller's strategy folds each item into it. With a strategy that
            // adds Profit, initDeposi 1000 and profits 50 then -20, the points are (0,1050) and
            // (1,1030).
            var balance = initDeposi;
            int x = 0;
            for (var i = 0; i < closedPositions.Count; i++)
            {
                balance = addProfitStrategy(balance, closedPositions[i]);

                var profit = closedPositions[i].Profit;
                // X is the item's sequence index, not its time; each closed item advances X by
                // one.
                var balancePoint = new PointSeriesItem(x, (double)balance);

                // закрываем позицию ИЛИ частично закрытую позицию(опервацию пополнения или вывода средств)
                string id = string.IsNullOrEmpty(closedPositions[i].PartiallyNumber)
                                ? closedPositions[i].Number.ToString(CultureInfo.InvariantCulture)
                                : $"{closedPositions[i].Number} / {closedPositions[i].PartiallyNumber}";
                // Transfers get a deposit/withdrawal tooltip. Deposit and IncreaseMargin count as
                // increases, and any other type is shown as a withdrawal. The amount shown is the
                // item's Profit.
                if (closedPositions[i] is MoneyTransferLog || closedPositions[i] is MoneyTransferLogVm)
                {
                    decimal isAmoutn;
                    bool isMoneyIncreaseTransaction;
                    if (closedPositions[i] is MoneyTransferLog)
                    {
                        var closedParialPosition = closedPositions[i] as MoneyTransferLog;
                        isMoneyIncreaseTransaction = closedParialPosition.Type == MoneyTransactionType.Deposit ||
                                                     closedParialPosition.Type == MoneyTransactionType.IncreaseMargin;
                        isAmoutn = closedParialPosition.Profit;
                    }
                    else
                    {
                        var moneyTransferLog = closedPositions[i] as MoneyTransferLogVm;
                        isMoneyIncreaseTransaction = moneyTransferLog.Type == MoneyTransactionType.Deposit ||
                                                     moneyTransferLog.Type == MoneyTransactionType.IncreaseMargin;
                        isAmoutn = moneyTransferLog.Profit;
                    }
                    balancePoint.ToolTip = new ToolTipBalanceDataVm
                    {
                        IsMoneyTransferVisibility = Visibility.Visible,
                        IsClosedPositionVisibility = Visibility.Collapsed,
                        PositionNumber = id,
                        SecondGridRowText = Resources.ReportsView_OrderType,
                        OrderType = isMoneyIncreaseTransaction
                                    ? Resources.ReportsViewModel_Deposit
                                    : Resources.ReportsViewModel_Withdrawal,
                        Date = closedPositions[i].DateClosed,
                        FourthGridRowText = isMoneyIncreaseTransaction
                                                ? Resources.ReportsView_DepositAmount
                                                : Resources.ReportsView_WithdrawalAmount,
                        AmountOfDepositOrWithdrawal = isAmoutn,
                        Balance = balance,
                        ValueStringFormat = valueStringFormat
                    };
                }
                else
                {
                    // закрываем ту часть позиции, которая была открыта заранее
                    balancePoint.ToolTip = new ToolTipBalanceDataVm
                    {
                        IsClosedPositionVisibility = Visibility.Visible,
                        IsMoneyTransferVisibility = Visibility.Collapsed,
                        PositionNumber = id,
                        Amount = closedPositions[i].Lots,
                        SecondGridRowText = Resources.ReportsView_Volume,
                        Balance = balance,
                        FourthGridRowText = Resources.ReportsView_Balance_AreaSeries2D_DataTemplate_Text,
                        Date = closedPositions[i].DateClosed,
                        Profit = profit,
                        ValueStringFormat = valueStringFormat
                    };
                }
                _points.Add(balancePoint);
                // The lots series shares X with the balance series, one entry per closed item.
                lots.Add(new PointSeriesItem(x, (double) (decimal) closedPositions[i].Lots));
                x++;
            }

            // A single item is duplicated at X+1 with the same tooltip, so the line has two
            // distinct points and the result line spans a segment.
            if (_points.Count == 1)
            {
                var toolTip = (ToolTipBalanceDataVm) _points[0].ToolTip;
                var balancePoint = new PointSeriesItem(_points[0].X + 1, _points[0].Y)
                {
                    ToolTip = toolTip
                };
                _points.Add(balancePoint);
            }

            // Going through the setter computes the result line and axis, while Lots raises its
            // own notification.
            Points = _points;
            Lots = lots;
        }

        /// <summary>
        /// Вычисляет динамически коллекции  по доходности инструментов
        /// используя транзакции: открытые,закрытыве и пополнения счета
        /// </summary>
        protected void GetEquityData(ICollection<BitmapConverterFunctionType> activePositionsFrozen, ICollection<BitmapConverterFunctionType> closedPositions, IInstrumentsProcessor instrumentsProcessor, IClientTradeProcessor clientTradeProcessor, DateTime to, decimal initDeposit)
        {
            // Nothing changes unless there are closed positions and the period dialog returns
            // true.
            if (closedPositions == null || !closedPositions.Any())
                return;
            var closedPositionsForEquity = new Collection<BitmapConverterFunctionType>(closedPositions.ToList());
            var periodDialog = SolutionOptionsClientScope.InsertDatabase();
            if (periodDialog.OpenQueue() != true)
                return;
            var progressDialog = SolutionOptionsClientScope.QuoteEditor();
            progressDialog.InsertDatabase = ResourcesReports.ReportsViewModel_Popups_EquityProgress_Title;

            // Progress step per reported position. With 4 positions the step is 1/5 = 0.2, so four
            // reports reach 0.8, and completion later sets progress to exactly 1.
            var countCalculatePositionCoefficien = closedPositionsForEquity.Count + 1;
            double stepSize = 1 / ((double)countCalculatePositionCoefficien);
            Period period;
            // The first dialog flag that is set chooses the quote period; if neither is set,
            // PeriodType.None is used.
            if (periodDialog.DisconnectBuilder)
            {
                period = new Period(PeriodType.Decapenny);
            }
            else if (periodDialog.UnregisterAspect)
            {
                period = new Period(PeriodType.Halfpenny);
            }
            else
            {
                period = new Period(PeriodType.None);
            }

            // Counts leading money transfers; the helper yields 0 or 1.
            var countIgnoredTransaction = GetCountMergedTransaction(closedPositionsForEquity);
            var information = initDeposit;
            IList<BitmapConverterFunctionType> positions;
            // When the count exceeds one, the leading transfers are collapsed into one Deposit of
            // initDeposit carrying the date, comment and number of the last of them, and the
            // remaining positions follow unchanged.
            if (countIgnoredTransaction > 1)
            {
                // первый пополнение всегда накладывает на разовое поглощение
                positions = new List<BitmapConverterFunctionType>();
                var firstDeposit = new MoneyTransferLog(closedPositionsForEquity[countIgnoredTransaction - 1].DateCreated, closedPositionsForEquity[countIgnoredTransaction - 1].Comment, information, MoneyTransactionType.Deposit, 0,
                         closedPositionsForEquity[countIgnoredTransaction - 1].Number);
                positions.Add(firstDeposit);
                for (var i = countIgnoredTransaction; i < closedPositionsForEquity.Count; i++)
                {
                    positions.Add(closedPositionsForEquity[i]);
                }
            }
            else
            {
                positions = closedPositionsForEquity;
            }

            IExitSimulation exitSimulation;
            ISpreadCalculator spreadCalculator = null;
            // AccountManagement accounts simulate exits with per-instrument PricePower and no
            // spread calculator; other categories use the currency exit calculator and the current
            // spread.
            if (clientTradeProcessor.Current.Category == AccountCategory.AccountManagement)
            {
                exitSimulation = new SpreadSimulation(id => instrumentsProcessor.TestPartition[id].PricePower);
            }
            else
            {
                exitSimulation = new CurrencyExitResultCalculator(clientTradeProcessor.Current, instrumentsProcessor);
                spreadCalculator = new CurrentSpreadCalculator(clientTradeProcessor.Current, instrumentsProcessor);
            }

            var mathProcessor = new TradeExitAnalysis(positions, activePositionsFrozen,
                new TickBarQuoteProvider(period, instrumentsProcessor), exitSimulation, spreadCalculator);
            // Equity reported per position, keyed by the position instance.
            var arrayData = new Dictionary<BitmapConverterFunctionType, decimal>(positions.Count);


            // Starts true when there is no balance series, so the warning below appears unless the
            // completion callback records a non-faulted run.
            var wasFaulted = Points == null;
            mathProcessor.StartAnalysis(
                    (equity, position) =>
                    {
                        // Each position may report only once. A second report for the same
                        // position would throw here. The calculation tasks report at the same time.
                        lock (arrayData)
                        {
                            arrayData.Add(position, equity);
                            progressDialog.BuildDialog += stepSize;
                        }
                    }, faulted =>
                    {
                        // Appends a closing balance point only when the balance series has one
                        // point per analysed position. The series then matches newPoints, which
                        // gets one entry per report plus the current-value entry. In the
                        // single-item case, Points already holds the duplicate, so the counts also
                        // match without appending.
                        if (Points != null && Points.Count == positions.Count)
                        {
                            var x = Points.Count;
                            var balance = ((ToolTipBalanceDataVm)(Points.Last().ToolTip)).Balance;
                            // Uses the account's current balance, except for AccountManagement,
                            // which repeats the last charted balance shown without decimals.
                            var insertBalance = clientTradeProcessor.Current.Balance;
                            if (clientTradeProcessor.Current.Category == AccountCategory.AccountManagement)
                            {
                                insertBalance = balance;
                            }
                            var tempPoint = new PointSeriesItem(x, (double)insertBalance)
                            {
                                ToolTip = new ToolTipBalanceDataVm
                                {
                                    FourthGridRowText = Resources.ReportsView_Balance_AreaSeries2D_DataTemplate_Text,
                                    Balance = insertBalance,
                                    IsOnlyBalanceToShow = true
                                }
                            };

                            if (clientTradeProcessor.Current.Category == AccountCategory.AccountManagement)
                            {
                                ((ToolTipBalanceDataVm)(tempPoint.ToolTip)).ValueStringFormat = "n0";
                            }
                            AddPoint(tempPoint);
                        }

                        progressDialog.BuildDialog = 1;
                        // Sorting by DateClosed lines each equity value up with the balance point
                        // at the same index. FillDataItem adds it to that point's Y.
                        var items = arrayData.OrderBy(x => x.Key.DateClosed);
                        var newPoints = new List<PointSeriesItem>();
                        int i = 0;

                        foreach (var keyValuePair in items)
                        {
                            newPoints.Add(FillDataItem(keyValuePair.Value, i, mathProcessor.previousAddress[keyValuePair.Key.ID], Points));
                            i++;
                        }

                        var equity = new decimal();
                        if (clientTradeProcessor.HasCurrentAccount)
                        {
                            // Current open result is Equity minus Balance. For AccountManagement
                            // it is instead the sum of Profit of frozen active positions whose
                            // instrument appears among the closed positions. Without a current
                            // account it stays 0, so the last equity point equals the balance.
                            equity =  clientTradeProcessor.Current.Equity - clientTradeProcessor.Current.Balance;
                            if (clientTradeProcessor.Current.Category == AccountCategory.AccountManagement)
                            {
                                equity = 0;
                                var activePositions = closedPositions.Select(x => x.InstrumentId).Distinct().ToList();
                                foreach (var activePosition in activePositionsFrozen)
                                {
                                    if (activePositions.Contains(activePosition.InstrumentId))
                                    {
                                        equity += activePosition.Profit;
                                    }
                                }
                            }
                        }
                        newPoints.Add(FillDataItem(equity, i, ResourcesReports.BalanceChartDataVm_CurrentValue, Points));

                        // EquityArea raises its own change notification, unlike Points.
                        EquityArea = GetEquityArea(Points, newPoints);
                        wasFaulted = faulted;
                    });
            // Closing the progress dialog without a true result cancels the analysis.
            if (progressDialog.OpenQueue() != true)
                mathProcessor.CancelAnalysis();
            // Only a faulted or unrecorded run shows the warning popup.
            if (!wasFaulted)
                return;
            var viewModel = SolutionOptionsClientScope.ClearSymbol(ResourcesReports.BalanceChartDataVm_EquityOnFaulted,
                MessageType.Warning, false);
            viewModel.InsertDatabase = Resources.Popups_SignalWarningView_Title;
            viewModel.DetachActivity = false;
            viewModel.SortSolution();
        }

        private static IList<RangeSeriesItem> GetEquityArea(IReadOnlyList<PointSeriesItem> points, IReadOnlyList<PointSeriesItem> equity)
        {
            // Returns an empty band instead of null when either series is missing or empty. points
            // must have at least as many items as equity, since it is indexed in parallel.
            if (points == null || !points.Any() || equity == null || !equity.Any())
                return new List<RangeSeriesItem>();
            var rangePoints = new List<RangeSeriesItem>(equity.Count);
            for (var i = 0; i < equity.Count; i++)
            {
                if (i == 0)
                {
                    // Each item's top is the balance and its bottom the lower of balance and
                    // equity. When equity is above balance, the band has zero height at the
                    // balance.
                    rangePoints.Add(new RangeSeriesItem(i, points[i].Y, points[i].Y > equity[i].Y ? equity[i].Y : points[i].Y));
                    continue;
                }
                // Проверяем, пересеклись ли линии (пересечение equity с balance)
                var prewEquityIsPositive = equity[i - 1].Y > points[i - 1].Y ? true : false;
                var equityIsPositive = equity[i].Y > points[i].Y ? true : false;
                // Equity moved to the other side of balance. For example, balance 100 at X 0 and 1
                // with equity 90 then 110 gives (0,100,90). The lines meet at (0.5,100), added as
                // a zero-height item, and then (1,110,110) follows.
                if (prewEquityIsPositive != equityIsPositive)
                {
                    // Пересечение
                    var intersectionOfTwoLines = Mathematica.GetIntersectionOfTwoLines(
                        new Point(Convert.ToDouble(points[i - 1].X), points[i - 1].Y),
                        new Point(Convert.ToDouble(points[i].X), points[i].Y),
                        new Point(Convert.ToDouble(equity[i - 1].X), equity[i - 1].Y),
                        new Point(Convert.ToDouble(equity[i].X), equity[i].Y));
                    // With no intersection found, only the item at i is added.
                    if (intersectionOfTwoLines != null)
                    {
                        var point = intersectionOfTwoLines.Value;
                        rangePoints.Add(new RangeSeriesItem(point.X, point.Y, point.Y));
                    }
                    // After a crossing, the top is the higher of the two values and the bottom is
                    // equity.
                    rangePoints.Add(new RangeSeriesItem(i, equity[i].Y < points[i].Y ? points[i].Y : equity[i].Y, equity[i].Y));
                }
                else
                {
                    // Нет пересечения => нет точки пресечения
                    rangePoints.Add(new RangeSeriesItem(i, points[i].Y, points[i].Y > equity[i].Y ? equity[i].Y : points[i].Y));
                }
            }
            return rangePoints;
        }


        /// <summary>
        /// Equity point as a position's equity added to the balance at the same index. For example,
        /// equity 15 with points[2].Y 1030 gives (2,1045). number must be a valid index into
        /// points.
        /// </summary>
        private static PointSeriesItem FillDataItem(decimal equity, int number, string helpData, IReadOnlyList<PointSeriesItem> points)
        {
            var positionEquity = (double)equity + points[number].Y;
            var back = new PointSeriesItem(number, positionEquity);
            return back;
        }

        /// <summary>
        /// Returns 0 for an empty list or when the first item is not a money transfer, and 1 when
        /// it is; the loop body returns on its first pass.
        /// </summary>
        private static int GetCountMergedTransaction(IList<BitmapConverterFunctionType> positions)
        {
            if (!positions.Any())
                return 0;
            // получаем кол-во таранзакций Операции доведения маржи(так отображется пополнение) и вывода делаем всегда в первые позиции 
            int back = 0;
            while (back < positions.Count && (positions[back] is MoneyTransferLogVm || positions[back] is MoneyTransferLog))
            {
                return 1;
            }
            return back;
        }

        /// <summary>
        /// Заменяет данные ручным способом, а не биндингом
        /// </summary>
        protected internal virtual void RefreshData()
        {
            UpdateView();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Raises notifications for Points and ResultLine, whose setters do not, then requests a
        /// render.
        /// </summary>
        protected virtual void UpdateView()
        {
            OnPropertyChanged("Points");
            OnPropertyChanged("ResultLine");
            RenderBalanceChart();
        }

        protected void RenderBalanceChart()
        {
            // Это сделано для того  что бы перенести всю обработку вычисления в потоке,
            // и только потом вызвать перерисовку
            OnPropertyChanged("__render", true);
        }

        public virtual void ClearAll()
        {
            // Clears every series first so the notifications that follow report the emptied state.
            ClearChartData();
            UpdateView();
        }

        #endregion
    }
}
