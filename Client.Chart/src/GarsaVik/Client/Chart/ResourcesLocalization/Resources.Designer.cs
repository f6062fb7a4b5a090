namespace GarsaVik.Client.Chart.ResourcesLocalization {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или заново постройте свой VS-проект.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   Возвращает кэшированный экземпляр ResourceManager, использованный этим классом.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaVik.Client.Chart.ResourcesLocalization.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   подстановки ресурсов, использующих этот класс ресурса со строгой типизацией.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string BarToolTipTemplate_Close {
            get {
                return ResourceManager.GetString("BarToolTipTemplate_Close", resourceCulture);
            }
        }
        
        public static string BarToolTipTemplate_High {
            get {
                return ResourceManager.GetString("BarToolTipTemplate_High", resourceCulture);
            }
        }
        
        public static string BarToolTipTemplate_Low {
            get {
                return ResourceManager.GetString("BarToolTipTemplate_Low", resourceCulture);
            }
        }
        
        public static string BarToolTipTemplate_Open {
            get {
                return ResourceManager.GetString("BarToolTipTemplate_Open", resourceCulture);
            }
        }
        
        public static string BarToolTipTemplate_Time {
            get {
                return ResourceManager.GetString("BarToolTipTemplate_Time", resourceCulture);
            }
        }
        
        public static string BarToolTipTemplate_Volume {
            get {
                return ResourceManager.GetString("BarToolTipTemplate_Volume", resourceCulture);
            }
        }
        
        public static string Chart_TickChart {
            get {
                return ResourceManager.GetString("Chart_TickChart", resourceCulture);
            }
        }
        
        public static string ChartView_InstrumentNotAvailable {
            get {
                return ResourceManager.GetString("ChartView_InstrumentNotAvailable", resourceCulture);
            }
        }
        
        public static string ChartViewFactory_OrderOptions_AllOpenOrders {
            get {
                return ResourceManager.GetString("ChartViewFactory_OrderOptions_AllOpenOrders", resourceCulture);
            }
        }
        
        public static string ChartViewFactory_OrderOptions_HistoryOfTradeOperations {
            get {
                return ResourceManager.GetString("ChartViewFactory_OrderOptions_HistoryOfTradeOperations", resourceCulture);
            }
        }
        
        public static string ChartViewFactory_OrderOptions_iPAMMStoploss {
            get {
                return ResourceManager.GetString("ChartViewFactory_OrderOptions_iPAMMStoploss", resourceCulture);
            }
        }
        
        public static string ChartViewModel_IndicatorsCountWarning {
            get {
                return ResourceManager.GetString("ChartViewModel_IndicatorsCountWarning", resourceCulture);
            }
        }
        
        public static string ChartViewModel_SectionIndicatorsCountWarning {
            get {
                return ResourceManager.GetString("ChartViewModel_SectionIndicatorsCountWarning", resourceCulture);
            }
        }
        
        public static string ChartViewModel_SectionsCountWarning {
            get {
                return ResourceManager.GetString("ChartViewModel_SectionsCountWarning", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_ClosePrice {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_ClosePrice", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_CloseTime {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_CloseTime", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_Lot {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_Lot", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_OpenPrice {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_OpenPrice", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_OpenTime {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_OpenTime", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_Order {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_Order", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_Pips {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_Pips", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_Profit {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_Profit", resourceCulture);
            }
        }
        
        public static string PositionToolTipTemplate_Type {
            get {
                return ResourceManager.GetString("PositionToolTipTemplate_Type", resourceCulture);
            }
        }
        
        public static string SelectIndicatorSectionDialog_Caption {
            get {
                return ResourceManager.GetString("SelectIndicatorSectionDialog_Caption", resourceCulture);
            }
        }
        
        public static string SelectIndicatorSectionView_Message {
            get {
                return ResourceManager.GetString("SelectIndicatorSectionView_Message", resourceCulture);
            }
        }
        
        public static string SelectIndicatorSectionViewModel_CreateNewSection {
            get {
                return ResourceManager.GetString("SelectIndicatorSectionViewModel_CreateNewSection", resourceCulture);
            }
        }
        
        public static string SelectIndicatorSectionViewModel_FinanceChart {
            get {
                return ResourceManager.GetString("SelectIndicatorSectionViewModel_FinanceChart", resourceCulture);
            }
        }
        
        public static string SelectIndicatorSectionViewModel_WindowIndicator {
            get {
                return ResourceManager.GetString("SelectIndicatorSectionViewModel_WindowIndicator", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ATS_ManagementBlock {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ATS_ManagementBlock", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ATS_TradeOperations {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ATS_TradeOperations", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonAsk_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonAsk_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonAutoscale_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonAutoscale_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonAutoScroll_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonAutoScroll_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonBarChart_Tooltip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonBarChart_Tooltip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonCandleChart_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonCandleChart_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonCross_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonCross_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonLineChart_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonLineChart_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonOpenOrders_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonOpenOrders_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonShiftChart_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonShiftChart_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonZoomIn_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonZoomIn_ToolTip", resourceCulture);
            }
        }
        
        public static string ViewMainToolBar_ButtonZoomOut_ToolTip {
            get {
                return ResourceManager.GetString("ViewMainToolBar_ButtonZoomOut_ToolTip", resourceCulture);
            }
        }
            
        public static string ChangeSelectedBarToLastbarCommand_Caption {
            get {
                return ResourceManager.GetString("ChangeSelectedBarToLastbarCommand_Caption", resourceCulture);
            }
        }
        
        public static string ControlState_HelpInfoComponent_HelpInfo {
            get {
                return ResourceManager.GetString("ControlState_HelpInfoComponent_HelpInfo", resourceCulture);
            }
        }
        
        public static string DelToolCommand_Caption {
            get {
                return ResourceManager.GetString("DelToolCommand_Caption", resourceCulture);
            }
        }
        
        public static string GridLineStyleCommand_Caption {
            get {
                return ResourceManager.GetString("GridLineStyleCommand_Caption", resourceCulture);
            }
        }
        
        public static string MoveCursorOneScreenForwardsCommand_Caption {
            get {
                return ResourceManager.GetString("MoveCursorOneScreenForwardsCommand_Caption", resourceCulture);
            }
        }
        
        public static string MoveOneBarBackwardsCommand_Caption {
            get {
                return ResourceManager.GetString("MoveOneBarBackwardsCommand_Caption", resourceCulture);
            }
        }
        
        public static string MoveOneBarForwardCommand_Caption {
            get {
                return ResourceManager.GetString("MoveOneBarForwardCommand_Caption", resourceCulture);
            }
        }
        
        public static string MoveOneScreenBackwardsCommand_Caption {
            get {
                return ResourceManager.GetString("MoveOneScreenBackwardsCommand_Caption", resourceCulture);
            }
        }
        
        public static string PrintCommand_Caption {
            get {
                return ResourceManager.GetString("PrintCommand_Caption", resourceCulture);
            }
        }
        
        public static string SaveChartPictureCommand_Caption {
            get {
                return ResourceManager.GetString("SaveChartPictureCommand_Caption", resourceCulture);
            }
        }
        
        public static string ShowClosedTradesCommand_Caption {
            get {
                return ResourceManager.GetString("ShowClosedTradesCommand_Caption", resourceCulture);
            }
        }
        
        public static string ShowTendLineCommand_Caption {
            get {
                return ResourceManager.GetString("ShowTendLineCommand_Caption", resourceCulture);
            }
        }
        
        public static string ShowVolumes_Caption {
            get {
                return ResourceManager.GetString("ShowVolumes_Caption", resourceCulture);
            }
        }
        
        public static string TimeScaleDown_Caption {
            get {
                return ResourceManager.GetString("TimeScaleDown_Caption", resourceCulture);
            }
        }
        
        public static string TimeScaleUp_Caption {
            get {
                return ResourceManager.GetString("TimeScaleUp_Caption", resourceCulture);
            }
        }
        
        public static string ToolActionCancelationCommand_Caption {
            get {
                return ResourceManager.GetString("ToolActionCancelationCommand_Caption", resourceCulture);
            }
        }
        
        public static string ToolActionRetryCommand_Caption {
            get {
                return ResourceManager.GetString("ToolActionRetryCommand_Caption", resourceCulture);
            }
        }
    }
}
