/*
 * Declares what a chart view model offers to views and managers. This covers its identity and
 * titles, style and view settings, the render items a view draws, and the price, bar and position
 * under the mouse. It also holds drawing tools with undo and redo, the indicators and trade
 * systems on the chart, and the instrument, period and price type shown. Besides PropertyChanged
 * it raises two events of its own, one for appended rate data and one for a forced refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;

using Client.Contracts;

using GarsaVik.Client.Contracts.Chart;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Model.Client.Chart;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;

namespace GarsaVik.Client.ViewModel.Chart
{
    /// <summary>
    /// Because it extends IDisposable, an implementation's lifetime ends with Dispose, while
    /// property changes reach listeners through PropertyChanged.
    /// </summary>
    public interface IChartViewModel : INotifyPropertyChanged, IDisposable
    {
        Guid ChartId { get; }

        Guid InstrumentId { get; }

        string Name { get; }

        string Title { get; }

        bool IsTickChartMode { get; }

        bool IsSavePictureDialog { get; set; }

        IChartStyle Style { get; set; }

        IRatesProperties RatesProperties { get; }

        IChartViewProperties ViewProperties { get; set; }

        IChartManager ChartManager { get; }

        IIndicatorsVmManager IndicatorsManager { get; }

        IRenderItem IndicatorSectionRenderHeader { get; }

        IRenderItem RenderItemMain { get; }

        IRenderItem RenderItemHAxis { get; }

        IRenderItem RenderItemVAxis { get; }

        IRenderItem RenderItemHeader { get; }

        IRenderItem RenderTradeSystemsManagement { get; }

        double PriceUnderMouse { get; }

        Bar BarUnderMouse { get; }

        /// <summary>
        /// SetVisualLimit sets a price with stop-loss and take-profit levels for one position,
        /// named by positionId. UpdateVisualLimit changes a single price, chosen by the
        /// PositionParameter value.
        /// </summary>
        void SetVisualLimit(double price, double sl, double tp, Guid positionId);

        void UpdateVisualLimit(double price, PositionParameter parameter);



        ObservableCollection<ChartRenderSection> RenderSections { get; }

        Cursor Cursor { get; }

        bool IsActive { get; }
        
        IDrawingTool CurrentTool { get; }

        List<IDrawingTool> Tools { get; }

        List<IDrawingTool> SelectedTools { get; }

        ObservableCollection<IndicatorVm> Indicators { get; }
        ObservableCollection<ProgramManagement.TradeSystems.TradeSystemVm> TradeSystems { get; }

        Period Period { get; }

        PriceType PriceType { get; }

        ChartTemplate Template { get; set; }

        IChart ChartModel { get; }

        /// <summary>
        /// shownInVAxis is false when omitted; RemoveChartItem takes the same IChartItem type back.
        /// </summary>
        void AddChartItem(IChartItem item, bool shownInVAxis = false);

        void RemoveChartItem(IChartItem item);

        /// <summary>
        /// The indicator is given by its id together with the id of a section; showWindows is false
        /// when omitted.
        /// </summary>
        void AddIndicator(Guid indicatorId, Guid sectionId, bool showWindows = false);

        void SetIndicators(IndicatorState[] indicators);

        void SetTimeframe(Period period);

        void SetInstrument(Guid instrumentId);

        /// <summary>
        /// Each SetInstrument overload adds one more value to the instrument id, first the period
        /// and then the price type; SetTimeframe and SetPriceType change one of those alone.
        /// </summary>
        void SetInstrument(Guid instrumentId, Period period);

        void SetInstrument(Guid instrumentId, Period period, PriceType priceType);

        void SetPriceType(PriceType priceType);

        void SetTestingTitle(string title);

        void DeleteSelectedTools();

        void DeleteTool(IChartTool chartTool);

        void SetAsActive();

        /// <summary>
        /// forceRefresh is false when omitted.
        /// </summary>
        void Refresh(bool forceRefresh = false);

        void CreateTool(string toolType);

        IndicatorVm SelectedIndicator { get; set; }

        ChartPositionInfo PositionUnderMouse { get; }

        event EventHandler RatesDataAppeneded;

        IUndoRedoManager UndoRedoManager { get; }

        void AnimateIndicator(IndicatorVm indicator);

        IChartViewModel CloneViewModel();

    	/// <summary>
    	/// A parameterless Action event, unlike RatesDataAppeneded, which uses the EventHandler
    	/// sender and arguments.
    	/// </summary>
    	event Action OnForceRefresh;

        ProgramManagement.IProgramManagementContext ProgramManagementContext { get; }
    }
}
