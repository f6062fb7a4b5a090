/*
 * Declares the contracts the chart view model works through. IChartControl and IChartStyle
 * describe a drawing control and the colors, pens, brushes, line and fill styles it paints each
 * chart element with. IChartView is one chart: zooming, scrolling, scaling, switching instrument,
 * period and price type, and producing bitmaps for printing or cloning. IChartViewManager holds
 * the toolbar state shared across charts, such as the selected drawing tool, rate and grid styles,
 * time frames, display flags and zoom commands, and creates chart views; IChartManager gives
 * access to the active chart, tick charts, indicators and instrument history.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Common.UI;
using Common.NormeRix;
using Client.Contracts;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.Contracts.Chart.Styles;
using GarsaVik.Client.LayoutControls.Themes.NormeRix;
using GarsaVik.Client.LayoutControls.Tools.Theme;
using GarsaVik.Client.Localization;
using GarsaVik.Client.ViewModel.ProgramManagement.Indicators;
using GarsaVik.Client.ViewModel.Stubs;
using GarsaVik.Model;
using GarsaVik.Model.Client.DataAccess;
using GarsaVik.Model.Client.MarketData;
using GarsaVik.Model.MarketData;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Chart
{
	public enum ErrorKind
	{
		NoError,
		WidthError,
		HeightError
	}

	/// <summary>
	/// A control that can be restyled either by assigning Style directly or by naming a color
	/// scheme; styleIndex defaults to 0, so callers may pass only the scheme.
	/// </summary>
	public interface IChartControl
	{
		IChartStyle Style { get; set; }
		void SetColorScheme(ThemeManager.ColorSchemeName colorSchemeName, int styleIndex = 0);
	}

	/// <summary>
	/// Font, Pen, Brush and Bitmap resolve to System.Drawing types through the using directives,
	/// while the colors are the fully qualified WPF System.Windows.Media.Color.
	/// </summary>
	public interface IChartStyle
	{
		ThemeManager.ColorSchemeName ColorSchemeName { get; }
		/// <summary>
		/// Takes a source color and returns the color this style gives for it.
		/// </summary>
		System.Windows.Media.Color this[System.Windows.Media.Color sourceColor] { get; }

		Font Font { get; }
		Pen FramePen { get; }
		Pen ActiveFramePen { get; }
		Brush Background { get; }
		Brush Foreground { get; }

		//Цвет тиков бара OHLC
		LineStyle UpBarBorderStyle { get; }
		FillStyle UpBarFillStyle { get; }
		LineStyle DownBarBorderStyle { get; }
		FillStyle DownBarFillStyle { get; }
		LineStyle ZeroBarBorderStyle { get; }

		//Цвет гистограммы
		LineStyle VolumesStyle { get; }

		/// <summary>
		/// PriceLineStyle and PriceTextStyle are the only style members with a setter; every other
		/// member is read-only.
		/// </summary>
		LineStyle PriceLineStyle { get; set; }

		LineStyle AskStyle { get; }
		FillStyle AskFillStyle { get; }

		LineStyle BidStyle { get; }
		FillStyle BidFillStyle { get; }

		FillStyle HeaderStyle { get; }

		LineStyle DayLineStyle { get; }

		LineStyle GridStyle { get; }
		LineStyle GridStyleMajor { get; }
		LineStyle GridStyleMedium { get; }
		LineStyle GridStyleMinor { get; }

		//Shadow

		LineStyle TradeTakeProfitLineStyleShadow { get; }
		LineStyle TradeStopLossLineStyleShadow { get; }
		LineStyle TradePositionLineStyleShadow { get; }

		//Hl

		LineStyle TradeTakeProfitLineStyleHl { get; }
		LineStyle TradeStopLossLineStyleHl { get; }
		LineStyle TradePositionLineStyleHl { get; }

		//Trades
		LineStyle TradeTakeProfitLineStyle { get; }
		LineStyle TradeStopLossLineStyle { get; }
		LineStyle TradePositionLineStyle { get; }

		// History
		LineStyle HistoryTriangleCloseLineStyle { get; }
		LineStyle HistoryTriangleSellLineStyle { get; }
		LineStyle HistoryTriangleBuyLineStyle { get; }
		FillStyle HistoryTriangleCloseFillStyle { get; }

		FillStyle HistoryTriangleSellFillStyle { get; }

		FillStyle HistoryTriangleBuyFillStyle { get; }

		//Hl
		LineStyle HistoryLineSellStyleHl { get; }
		LineStyle HistoryLineSellStyle { get; }
		LineStyle HistoryLineBuyStyleHl { get; }
		LineStyle HistoryLineBuyStyle { get; }
		LineStyle HistoryCircleLineStyle { get; }
		FillStyle HistoryCircleFillStyleHl { get; }
		FillStyle HistoryCircleFillStyle { get; }

		FillStyle PriceTextStyle { get; set; }
		
		FillStyle TradeSystemsListFrameFillStyle { get; }
		LineStyle TradeSystemsListFrameLineStyle { get; }
		FillStyle TradeSystemsListTextStyle { get; }
		FillStyle TradeSystemsListTextHlStyle { get; }
		Bitmap TradeSystemsListStartBitmap { get; }
		Bitmap TradeSystemsListStopBitmap { get; }
	}

	/// <summary>
	/// Also disposable and stateful through IStateful&lt;IViewState&gt;, so a view's state can be
	/// taken out and used again, as IChartViewManager.CreateChartView(IViewState) takes one.
	/// </summary>
	public interface IChartView : IDisposable,
		IStateful<IViewState>
	{
		IChartViewModel ViewModel { get; set; }

		bool IsEndShift { get; set; }

		void ZoomIn();

		void ZoomOut();

		void ScrollToEnd();

		void Autoscale();

		void SetInstrument(Guid instrumentId);

		/// <summary>
		/// Overload that sets the period and price type together with the instrument.
		/// </summary>
		void SetInstrument(Guid instrumentId, Period period, PriceType priceType);

		void SetAsActive();

		void SetScale();

		/// <summary>
		/// The drawing surface is a Windows Forms Control, which IncreaseScale also takes.
		/// </summary>
		System.Windows.Forms.Control ChartControl { get; }

		Bitmap IncreaseScale(System.Windows.Forms.Control control);

		void TryUpdateYShiftAndScale();

		AtsStateIndicator CreateAtsStateIndicator();

		/// <summary>
		/// marginBounds is optional and defaults to null.
		/// </summary>
		Bitmap GetChartControlImage(int printableWidth, int printableHeight, ChartPrintScaleEnum scale, Rectangle? marginBounds = null);

		IChartView CloneView();

		/// <summary>
		/// Asynchronous; the returned Task completes when the view has been prepared at the given
		/// printable size.
		/// </summary>
		Task PrepareCloneView(int printableWidth, int printableHeight);

		Bitmap GetControlImage();
	}

	/// <summary>
	/// Raises PropertyChanged so the toolbar bindings can follow changes to the flags and indices
	/// below.
	/// </summary>
	public interface IChartViewManager : INotifyPropertyChanged
	{
		ChartTemplate ChartBaseTemplate { get; set; }
		ChartTemplate ChartTemplate { get; set; }
		/// <summary>
		/// Each selected index belongs to one toolbar group: lines, shapes, zoom, Fibonacci, scale
		/// mode and bar style.
		/// </summary>
		int LinesGroupSelectedIndex { get; set; }
		int ShapesGroupSelectedIndex { get; set; }
		int ZoomGroupSelectedIndex { get; set; }
		int FibonacciGroupSelectedIndex { get; set; }
		int ScaleModeGroupSelectedIndex { get; set; }
		int BarStyleGroupSelectedIndex { get; set; }

		/// <summary>
		/// ActiveChartView can be set, while ActiveChartViewModel and MouseChartViewModel are
		/// read-only.
		/// </summary>
		IChartView ActiveChartView { get; set; }
		IChartViewModel ActiveChartViewModel { get; }
		IChartViewModel MouseChartViewModel { get; }
		bool IsSelectActiveChart { get; }
		bool IsTimeFrameEnable { get; set; }
		IChartManager ChartManager { get; }

		/// <summary>
		/// Chart views can be created from an instrument id alone, from a saved view state, or,
		/// through the overloads further down, from an instrument id with a period and optionally a
		/// price type.
		/// </summary>
		IChartView CreateChartView(Guid instrumentId);
		IChartView CreateChartView(IViewState viewState);
		void OpenChart(Guid instrumentId);
		/// <summary>
		/// MouseEnter and MouseLeave receive the chart view model the pointer entered or left.
		/// </summary>
		void MouseEnter(IChartViewModel chartViewModel);
		void MouseLeave(IChartViewModel chartViewModel);
		

		/// <summary>
		/// One flag per drawing tool.
		/// </summary>
		bool IsCrossToolSelected { get; set; }
		bool IsTrendLineToolSelected { get; set; }
		bool IsRayToolSelected { get; set; }
		bool IsHLineToolSelected { get; set; }
		bool IsVLineToolSelected { get; set; }
		bool IsPolylineToolSelected { get; set; }
		bool IsAndrewsPichforkToolSelected { get; set; }
		bool IsFiboToolSelected { get; set; }
		bool IsFiboExpansionToolSelected { get; set; }
		bool IsFiboTimezoneToolSelected { get; set; }
		bool IsTriangleToolSelected { get; set; }
		bool IsRectangleToolSelected { get; set; }
		bool IsEllipseToolSelected { get; set; }
		bool IsTextToolSelected { get; set; }
		bool IsSymbolToolSelected { get; set; }

		DelegateCommand DeleteInstrumentCommand { get; }

		bool IsAskVisible { get; }
		bool IsAsk { get; set; }
		bool ToolsEnabled { get; }
		bool IsCandlestickRatesStyle { get; set; }
		bool IsBarRatesStyle { get; set; }
		bool IsLineRatesStyle { get; set; }
		bool RatesStylesEnabled { get; }

		bool IsGridStyleNone { get; set; }
		bool IsGridStyleClassic { get; set; }
		bool IsGridStyleMm { get; set; }
		bool GridStylesEnabled { get; }

		bool IsShowVolumes { get; set; }
		bool IsShowDays { get; set; }
		bool IsShowAskBidPrice { get; set; }

		/// <summary>
		/// The time frame is set with a Period and read back as the string CurrentTimeFrame.
		/// </summary>
		void SetTimeframe(Period period);
		string CurrentTimeFrame { get; }

		ObservableCollection<ChartTimeFrame> TimeFrames
		{
			get;
			set;
		}

		bool IsAutoscaleMode { get; set; }
		bool IsAutoscaleModeEnabled { get; }
		bool IsAskBidEnabled { get; }

		bool IsShiftChartEnd { get; set; }
		bool IsAutoscrollMode { get; set; }
		bool IsAutoscrollModeEnabled { get; }
		bool IsShowPositions { get; set; }
		bool IsShowOpenPositions { get; set; }
		bool IsShowHistoryPositions { get; set; }

		bool IsShowiPammStoploss { get; set; }
		Visibility IpammStopLossVisibility { get; }

		bool ShowTradeSystemManagement { get; set; }
		bool ShowTradeSystemManagementEnabled { get; }
		bool ShowTradeSystemPositions { get; set; }
		
		string IsXShiftChanged { get; set; }
		string IsYScaleChanged { get; set; }

        IChartView CreateChartView(Guid instrumentId, Period period, PriceType priceType);
        IChartView CreateChartView(Guid instrumentId, Period period);


		void ManuallyXShifted();
		void ManuallyScaledY();

		/// <summary>
		/// Zoom is exposed as ICommand, unlike the DelegateCommand used for
		/// DeleteInstrumentCommand.
		/// </summary>
		ICommand ZoomIn { get; }
		ICommand ZoomOut { get; }
	}

	/// <summary>
	/// Entry point to the charting services: the active chart, tick chart creation, indicators,
	/// per-instrument history, the charts manager, rate properties and the tool property setter.
	/// </summary>
	public interface IChartManager
	{
		IChartViewModel ActiveChart { get; }

		IChartViewModel CreateTickChart(Guid instrumentId);

		IIndicatorsVmManager IndicatorsManager { get; }

		IInstrumentHistory GetInstrumentProcessor(Guid instrumntId);

		IChartsManager ChartsManager { get; }

		IRatesProperties RatesProperties { get; }

		OutlineHelperClientScope ToolPropertiesSetter { get; }
	}
}
