namespace GarsaVik.Client.Components.ResourcesLocalization {
    /// <summary>
    ///   Класс ресурса со строгой типизацией для поиска локализированных строк и пр.
    /// </summary>
    // Этот класс создан автоматически классом StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaVik.Client.Components.ResourcesLocalization.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Переопределяет свойство CurrentUICulture текущего потока для всех
        ///   подстановок ресурсов с помощью этого класса ресурса со строгой типизацией.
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
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Доход.
        /// </summary>
        public static string BalanceChart_ToolTip_Profit {
            get {
                return ResourceManager.GetString("BalanceChart_ToolTip_Profit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период.
        /// </summary>
        public static string ChartHeader_Period {
            get {
                return ResourceManager.GetString("ChartHeader_Period", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сетка.
        /// </summary>
        public static string ChartMenuView_Btn_Grid {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_Grid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на ШАБЛОН.
        /// </summary>
        public static string ChartMenuView_Btn_Pattern {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_Pattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузить.
        /// </summary>
        public static string ChartMenuView_Btn_Pattern_Load {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_Pattern_Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        public static string ChartMenuView_Btn_Pattern_Save {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_Pattern_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Печать.
        /// </summary>
        public static string ChartMenuView_Btn_Print {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        public static string ChartMenuView_Btn_Save {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дни полностью.
        /// </summary>
        public static string ChartMenuView_Btn_ShowDays {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_ShowDays", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объем.
        /// </summary>
        public static string ChartMenuView_Btn_ShowVolumes {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_ShowVolumes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Классический.
        /// </summary>
        public static string ChartMenuView_GridType_Classical {
            get {
                return ResourceManager.GetString("ChartMenuView_GridType_Classical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Миллиметровая бумага.
        /// </summary>
        public static string ChartMenuView_GridType_GraphPaper {
            get {
                return ResourceManager.GetString("ChartMenuView_GridType_GraphPaper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на None.
        /// </summary>
        public static string ChartMenuView_GridType_None {
            get {
                return ResourceManager.GetString("ChartMenuView_GridType_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить принтер.
        /// </summary>
        public static string ChartPreviewViewModel_AddPrinter {
            get {
                return ResourceManager.GetString("ChartPreviewViewModel_AddPrinter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибка передачи документа в печать..
        /// </summary>
        public static string ChartPreviewViewModel_PrintError {
            get {
                return ResourceManager.GetString("ChartPreviewViewModel_PrintError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Книжная.
        /// </summary>
        public static string ChartPrintOrintationEnum_Book {
            get {
                return ResourceManager.GetString("ChartPrintOrintationEnum_Book", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Альбомная.
        /// </summary>
        public static string ChartPrintOrintationEnum_Landscape {
            get {
                return ResourceManager.GetString("ChartPrintOrintationEnum_Landscape", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1*1.
        /// </summary>
        public static string ChartPrintScaleEnum_OneTwoOne {
            get {
                return ResourceManager.GetString("ChartPrintScaleEnum_OneTwoOne", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на 1*2.
        /// </summary>
        public static string ChartPrintScaleEnum_OneTwoTwo {
            get {
                return ResourceManager.GetString("ChartPrintScaleEnum_OneTwoTwo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pending Orders.
        /// </summary>
        public static string ClassifiedOrder_PendingOrders {
            get {
                return ResourceManager.GetString("ClassifiedOrder_PendingOrders", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Orders.
        /// </summary>
        public static string ClassifiedOrder_Position {
            get {
                return ResourceManager.GetString("ClassifiedOrder_Position", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Каждую сделку Советник, торгующий на основе встречных быстрых и медленных скользящих средних, закрывает все открытые позиции последней
        ///по цене закрытия бара, на котором совершается сделка. Последняя позиция
        ///закрывается также по цене закрытия на последнем такте тестирования..
        /// </summary>
        public static string Content_TextBlockDistributionOfProfits_Text {
            get {
                return ResourceManager.GetString("Content_TextBlockDistributionOfProfits_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить.
        /// </summary>
        public static string Dialog_Btn_Apply {
            get {
                return ResourceManager.GetString("Dialog_Btn_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string Dialog_Btn_Cancel {
            get {
                return ResourceManager.GetString("Dialog_Btn_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        public static string Dialog_Btn_Delete {
            get {
                return ResourceManager.GetString("Dialog_Btn_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ок.
        /// </summary>
        public static string Dialog_Btn_Ok {
            get {
                return ResourceManager.GetString("Dialog_Btn_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заменить.
        /// </summary>
        public static string Dialog_Btn_Replace {
            get {
                return ResourceManager.GetString("Dialog_Btn_Replace", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удаление.
        /// </summary>
        public static string Dialog_Deletion {
            get {
                return ResourceManager.GetString("Dialog_Deletion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Очистить.
        /// </summary>
        public static string DocumentView_Closed {
            get {
                return ResourceManager.GetString("DocumentView_Closed", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на История ордеров.
        /// </summary>
        public static string HistoryOrdersFactory_Description {
            get {
                return ResourceManager.GetString("HistoryOrdersFactory_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на История ордеров.
        /// </summary>
        public static string HistoryOrdersFactory_HistoryOrdersView {
            get {
                return ResourceManager.GetString("HistoryOrdersFactory_HistoryOrdersView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Колонки.
        /// </summary>
        public static string HistoryOrdersView_Button_Columns {
            get {
                return ResourceManager.GetString("HistoryOrdersView_Button_Columns", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период.
        /// </summary>
        public static string HistoryOrdersView_Button_DatePeriod {
            get {
                return ResourceManager.GetString("HistoryOrdersView_Button_DatePeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Time, закрытия.
        /// </summary>
        public static string HistoryOrdersView_GridColumnClosed_Header {
            get {
                return ResourceManager.GetString("HistoryOrdersView_GridColumnClosed_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Цена закрытия.
        /// </summary>
        public static string HistoryOrdersView_GridColumnClosePrice_Header {
            get {
                return ResourceManager.GetString("HistoryOrdersView_GridColumnClosePrice_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ввод этих параметров изменит дистанции, только в том случае, если их текущее значение слишком мало, чтобы отправить поручение брокерскому серверу..
        /// </summary>
        public static string ImmediateExecution_Button_SlTp_ToolTip_Content {
            get {
                return ResourceManager.GetString("ImmediateExecution_Button_SlTp_ToolTip_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SL/TP.
        /// </summary>
        public static string ImmediateExecution_Button_SlTp_ToolTip_Header {
            get {
                return ResourceManager.GetString("ImmediateExecution_Button_SlTp_ToolTip_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Спред не фиксируется.
        /// </summary>
        public static string ImmediateExecution_Button_Spread_ToolTip {
            get {
                return ResourceManager.GetString("ImmediateExecution_Button_Spread_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Окно сделок.
        /// </summary>
        public static string ImmediateExecution_Button_Windows_ToolTip {
            get {
                return ResourceManager.GetString("ImmediateExecution_Button_Windows_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Купить по.
        /// </summary>
        public static string ImmediateExecution_Grid_Column_Buy {
            get {
                return ResourceManager.GetString("ImmediateExecution_Grid_Column_Buy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продать по.
        /// </summary>
        public static string ImmediateExecution_Grid_Column_Sell {
            get {
                return ResourceManager.GetString("ImmediateExecution_Grid_Column_Sell", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Symbol.
        /// </summary>
        public static string ImmediateExecution_Grid_Column_Symbol {
            get {
                return ResourceManager.GetString("ImmediateExecution_Grid_Column_Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на SL.
        /// </summary>
        public static string ImmediateExecution_TextBox_Sl {
            get {
                return ResourceManager.GetString("ImmediateExecution_TextBox_Sl", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TP.
        /// </summary>
        public static string ImmediateExecution_TextBox_Tp {
            get {
                return ResourceManager.GetString("ImmediateExecution_TextBox_Tp", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Благодарим вас за использование GarsaVik ImmediateExecution!.
        /// </summary>
        public static string ImmediateExecution_Title {
            get {
                return ResourceManager.GetString("ImmediateExecution_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Возникла проблема. 
        ///Возможно, убытки торговли на этом счете дошли до предельного уровня..
        /// </summary>
        public static string ImmediateExecutionViewModelMessageDialogError_CantOpenPosition {
            get {
                return ResourceManager.GetString("ImmediateExecutionViewModelMessageDialogError_CantOpenPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Индикаторы.
        /// </summary>
        public static string IndicatorsFactory_IndicatorsView {
            get {
                return ResourceManager.GetString("IndicatorsFactory_IndicatorsView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Логи.
        /// </summary>
        public static string LogsFactory_LogsView {
            get {
                return ResourceManager.GetString("LogsFactory_LogsView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копировать в буфер обмена.
        /// </summary>
        public static string LogsView_ButtonCopy_ToolTip {
            get {
                return ResourceManager.GetString("LogsView_ButtonCopy_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Identifier.
        /// </summary>
        public static string LogsView_GridColumnIdentifier_Header {
            get {
                return ResourceManager.GetString("LogsView_GridColumnIdentifier_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Message.
        /// </summary>
        public static string LogsView_GridColumnMessage_Header {
            get {
                return ResourceManager.GetString("LogsView_GridColumnMessage_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Time.
        /// </summary>
        public static string LogsView_GridColumnTime_Header {
            get {
                return ResourceManager.GetString("LogsView_GridColumnTime_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Все.
        /// </summary>
        public static string LogsView_RadioButtonAll_ToolTip {
            get {
                return ResourceManager.GetString("LogsView_RadioButtonAll_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лог.
        /// </summary>
        public static string LogsView_RadioButtonLog_ToolTip {
            get {
                return ResourceManager.GetString("LogsView_RadioButtonLog_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ошибки системы.
        /// </summary>
        public static string LogsView_RadioButtonSystemErros_ToolTip {
            get {
                return ResourceManager.GetString("LogsView_RadioButtonSystemErros_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестирование.
        /// </summary>
        public static string LogsView_RadioButtonTesting_ToolTip {
            get {
                return ResourceManager.GetString("LogsView_RadioButtonTesting_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Операции.
        /// </summary>
        public static string LogsView_RadioButtonTradingOperations_ToolTip {
            get {
                return ResourceManager.GetString("LogsView_RadioButtonTradingOperations_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на MarketWatch.
        /// </summary>
        public static string MarketWatchFactory_MarketWatchView {
            get {
                return ResourceManager.GetString("MarketWatchFactory_MarketWatchView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Price.
        /// </summary>
        public static string MarketWatchView__GridColumnPrice_Header {
            get {
                return ResourceManager.GetString("MarketWatchView__GridColumnPrice_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Открыть график.
        /// </summary>
        public static string MarketWatchView_ButtonCreateChart_ToolTip {
            get {
                return ResourceManager.GetString("MarketWatchView_ButtonCreateChart_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подсвечивать последние цены.
        /// </summary>
        public static string MarketWatchView_ButtonLight_ToolTip {
            get {
                return ResourceManager.GetString("MarketWatchView_ButtonLight_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить сигнал.
        /// </summary>
        public static string MarketWatchView_ButtonSetSignal_ToolTip {
            get {
                return ResourceManager.GetString("MarketWatchView_ButtonSetSignal_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Добавить инструмент.
        /// </summary>
        public static string MarketWatchView_ButtonSymbolDown_ToolTip {
            get {
                return ResourceManager.GetString("MarketWatchView_ButtonSymbolDown_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить инструмент.
        /// </summary>
        public static string MarketWatchView_ButtonSymbolUp_ToolTip {
            get {
                return ResourceManager.GetString("MarketWatchView_ButtonSymbolUp_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ask.
        /// </summary>
        public static string MarketWatchView_GridColumnAsk_Header {
            get {
                return ResourceManager.GetString("MarketWatchView_GridColumnAsk_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Bid.
        /// </summary>
        public static string MarketWatchView_GridColumnBid_Header {
            get {
                return ResourceManager.GetString("MarketWatchView_GridColumnBid_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Spread.
        /// </summary>
        public static string MarketWatchView_GridColumnSpread_Header {
            get {
                return ResourceManager.GetString("MarketWatchView_GridColumnSpread_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значимые изменения в судьбе исполненных сигналов могут привести к нарушению логики всего построения графика и вызвать рассбалансировку всей системы сигналов..
        /// </summary>
        public static string MarketWatchView_MessageWarning_CompetedSignalModiy {
            get {
                return ResourceManager.GetString("MarketWatchView_MessageWarning_CompetedSignalModiy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите удалить выбранные сигналы?.
        /// </summary>
        public static string MarketWatchViewModel_Signals_DeleteConfirmation {
            get {
                return ResourceManager.GetString("MarketWatchViewModel_Signals_DeleteConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на График оптимизации.
        /// </summary>
        public static string OptimizationChart_Title {
            get {
                return ResourceManager.GetString("OptimizationChart_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время тестирования =.
        /// </summary>
        public static string OptimizationDurationMessage {
            get {
                return ResourceManager.GetString("OptimizationDurationMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Количество проходов =.
        /// </summary>
        public static string OptimizationPassesCountMessage {
            get {
                return ResourceManager.GetString("OptimizationPassesCountMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период оптимизации =.
        /// </summary>
        public static string OptimizationPeriodMessage {
            get {
                return ResourceManager.GetString("OptimizationPeriodMessage", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Результаты оптимизации.
        /// </summary>
        public static string OptimizationResults_Title {
            get {
                return ResourceManager.GetString("OptimizationResults_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку со сведениями о брокере-партнере.
        /// </summary>
        public static string OrderConfirmationView_LabelBrokerInfo_Content {
            get {
                return ResourceManager.GetString("OrderConfirmationView_LabelBrokerInfo_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Подтверждение ордера.
        /// </summary>
        public static string OrderConfirmationView_OrderConfirmation {
            get {
                return ResourceManager.GetString("OrderConfirmationView_OrderConfirmation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копии.
        /// </summary>
        public static string Popups_ChartPreviewView_Copies {
            get {
                return ResourceManager.GetString("Popups_ChartPreviewView_Copies", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ориентация.
        /// </summary>
        public static string Popups_ChartPreviewView_Orientation {
            get {
                return ResourceManager.GetString("Popups_ChartPreviewView_Orientation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Печать.
        /// </summary>
        public static string Popups_ChartPreviewView_Print {
            get {
                return ResourceManager.GetString("Popups_ChartPreviewView_Print", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Принтер.
        /// </summary>
        public static string Popups_ChartPreviewView_Printer {
            get {
                return ResourceManager.GetString("Popups_ChartPreviewView_Printer", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры принтера.
        /// </summary>
        public static string Popups_ChartPreviewView_PrinterParameters {
            get {
                return ResourceManager.GetString("Popups_ChartPreviewView_PrinterParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Маштаб.
        /// </summary>
        public static string Popups_ChartPreviewView_Scale {
            get {
                return ResourceManager.GetString("Popups_ChartPreviewView_Scale", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активный график.
        /// </summary>
        public static string Popups_ChartSaveView_ActiveChart {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_ActiveChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Активный график как есть.
        /// </summary>
        public static string Popups_ChartSaveView_ActiveChartAsIS {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_ActiveChartAsIS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Область графика.
        /// </summary>
        public static string Popups_ChartSaveView_ChartArea {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_ChartArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите какой вариант вам подходит.
        /// </summary>
        public static string Popups_ChartSaveView_ChooseOptionToSavePicture {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_ChooseOptionToSavePicture", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выход за пределы допустимого диапозона.
        /// </summary>
        public static string Popups_ChartSaveView_OutOfRange {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_OutOfRange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пикселов.
        /// </summary>
        public static string Popups_ChartSaveView_Pixels {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_Pixels", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предпросмотр.
        /// </summary>
        public static string Popups_ChartSaveView_Preview {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_Preview", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить.
        /// </summary>
        public static string Popups_ChartSaveView_Save {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить в буфер.
        /// </summary>
        public static string Popups_ChartSaveView_SaveToClipboard {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_SaveToClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить в файл.
        /// </summary>
        public static string Popups_ChartSaveView_SaveToFile {
            get {
                return ResourceManager.GetString("Popups_ChartSaveView_SaveToFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в файле или пересечении лимаита.
        /// </summary>
        public static string Popups_NotificationCriticalView_Text_Part2 {
            get {
                return ResourceManager.GetString("Popups_NotificationCriticalView_Text_Part2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на в файле или пересечении лимита баланса.
        /// </summary>
        public static string Popups_NotificationCriticalView_Text_Part3 {
            get {
                return ResourceManager.GetString("Popups_NotificationCriticalView_Text_Part3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выбрать звуковой сигнал.
        /// </summary>
        public static string Popups_NotificationCriticalView_Text_Part4 {
            get {
                return ResourceManager.GetString("Popups_NotificationCriticalView_Text_Part4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string Popups_NotificationView_Btn_Cancel {
            get {
                return ResourceManager.GetString("Popups_NotificationView_Btn_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ок.
        /// </summary>
        public static string Popups_NotificationView_Btn_Ok {
            get {
                return ResourceManager.GetString("Popups_NotificationView_Btn_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Название.
        /// </summary>
        public static string Popups_NotificationView_Text_Part1 {
            get {
                return ResourceManager.GetString("Popups_NotificationView_Text_Part1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выполнено событие.
        /// </summary>
        public static string Popups_NotificationView_Text_Part2 {
            get {
                return ResourceManager.GetString("Popups_NotificationView_Text_Part2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Последняя цена.
        /// </summary>
        public static string Popups_NotificationView_Text_Part3 {
            get {
                return ResourceManager.GetString("Popups_NotificationView_Text_Part3", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрытие позиции.
        /// </summary>
        public static string Popups_NotificationView_Text_Part4 {
            get {
                return ResourceManager.GetString("Popups_NotificationView_Text_Part4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранение отчета.
        /// </summary>
        public static string Popups_SaveReportView_Title {
            get {
                return ResourceManager.GetString("Popups_SaveReportView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактирование сигналов.
        /// </summary>
        public static string Popups_SignalEditor_Title {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Применить.
        /// </summary>
        public static string Popups_SignalEditor_View_Button_Apply {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Button_Apply", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отмена.
        /// </summary>
        public static string Popups_SignalEditor_View_Button_Cancel {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Button_Cancel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Редактировать.
        /// </summary>
        public static string Popups_SignalEditor_View_Button_Edit {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Button_Edit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string Popups_SignalEditor_View_Description {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Условие.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Condition {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Condition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на E-mail адресс.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Email {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Email", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальное число повторений.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_MaximumRepetitions {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_MaximumRepetitions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сообщение.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Message {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Телефон.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Phone {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Phone", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Signal {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Signal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Символ.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Symbol {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Symbol", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Таймаут.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Timeout {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Timeout", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тип.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Type {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Type", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение.
        /// </summary>
        public static string Popups_SignalEditor_View_Item_Value {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Item_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на секунды.
        /// </summary>
        public static string Popups_SignalEditor_View_Sec {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Sec", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на с.
        /// </summary>
        public static string Popups_SignalEditor_View_Sec_Short {
            get {
                return ResourceManager.GetString("Popups_SignalEditor_View_Sec_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сигнал такого типа уже есть в списке.
        ///Хотите заменить?.
        /// </summary>
        public static string Popups_SignalWarningView_Text {
            get {
                return ResourceManager.GetString("Popups_SignalWarningView_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Предупреждение.
        /// </summary>
        public static string Popups_SignalWarningView_Title {
            get {
                return ResourceManager.GetString("Popups_SignalWarningView_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Период.
        /// </summary>
        public static string PositionOrdersView_Button_DatePeriod {
            get {
                return ResourceManager.GetString("PositionOrdersView_Button_DatePeriod", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Позиции.
        /// </summary>
        public static string PositionWatchFactory_Description {
            get {
                return ResourceManager.GetString("PositionWatchFactory_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на PositionWatch.
        /// </summary>
        public static string PositionWatchFactory_PositionWatchView {
            get {
                return ResourceManager.GetString("PositionWatchFactory_PositionWatchView", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть позицию.
        /// </summary>
        public static string PositionWatchView_Btn_ClosePosition {
            get {
                return ResourceManager.GetString("PositionWatchView_Btn_ClosePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть позицию не удалось. 
        ///Убедитесь что ставка не слишком мала. И прежде чем пытаться закрыть до ликвидации Вашего портфеля,
        ///проконтролируйте уровень баланса. 
        ///Уточнить информацию можно в таблице «Спецификация контракта» или поручив «дилеру» разъяснить вам эти правила..
        /// </summary>
        public static string PositionWatchView_ClosePositionError_Message {
            get {
                return ResourceManager.GetString("PositionWatchView_ClosePositionError_Message", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на T/P.
        /// </summary>
        public static string PositionWatchView_ColumnTakeProfit_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_ColumnTakeProfit_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Current price.
        /// </summary>
        public static string PositionWatchView_CurrentPriceCaptionPW {
            get {
                return ResourceManager.GetString("PositionWatchView_CurrentPriceCaptionPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на S/L.
        /// </summary>
        public static string PositionWatchView_GridCilumnStopLossCaption_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridCilumnStopLossCaption_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Comment.
        /// </summary>
        public static string PositionWatchView_GridColumnComment_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnComment_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сommission.
        /// </summary>
        public static string PositionWatchView_GridColumnCommission_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnCommission_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Created.
        /// </summary>
        public static string PositionWatchView_GridColumnCreated_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnCreated_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Direction.
        /// </summary>
        public static string PositionWatchView_GridColumnDirection_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnDirection_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Open price.
        /// </summary>
        public static string PositionWatchView_GridColumnOpenPrice_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnOpenPrice_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на #.
        /// </summary>
        public static string PositionWatchView_GridColumnOrder_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnOrder_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Pips.
        /// </summary>
        public static string PositionWatchView_GridColumnPips_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnPips_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Profit.
        /// </summary>
        public static string PositionWatchView_GridColumnProfit_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnProfit_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Symbol.
        /// </summary>
        public static string PositionWatchView_GridColumnSymbol_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_GridColumnSymbol_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комиссия.
        /// </summary>
        public static string PositionWatchView_Ipamm_GridColumnCommission_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_Ipamm_GridColumnCommission_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибыль.
        /// </summary>
        public static string PositionWatchView_Ipamm_GridColumnProfit_Header {
            get {
                return ResourceManager.GetString("PositionWatchView_Ipamm_GridColumnProfit_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Current lot.
        /// </summary>
        public static string PositionWatchView_LotCaptionPW {
            get {
                return ResourceManager.GetString("PositionWatchView_LotCaptionPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Current lot size.
        /// </summary>
        public static string PositionWatchView_LotSizeCaptionPW {
            get {
                return ResourceManager.GetString("PositionWatchView_LotSizeCaptionPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть все позиции в выбранном инструменте с включомл их ТС.
        /// </summary>
        public static string PositionWatchView_PopupTradeAccountsPopup_ButtonBtnDeleteAllTS_TextBlock_Text {
            get {
                return ResourceManager.GetString("PositionWatchView_PopupTradeAccountsPopup_ButtonBtnDeleteAllTS_TextBlock_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть все позиции в выбранном инструменте.
        /// </summary>
        public static string PositionWatchView_PopupTradeAccountsPopup_ButtonBtnDeleteTS_TextBlock_Text {
            get {
                return ResourceManager.GetString("PositionWatchView_PopupTradeAccountsPopup_ButtonBtnDeleteTS_TextBlock_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Установить заданный советник для всех инструментов выбранного счета.
        /// </summary>
        public static string PositionWatchView_PopupTradeAccountsPopup_ButtonBtnSetTS_TextBlock_Text {
            get {
                return ResourceManager.GetString("PositionWatchView_PopupTradeAccountsPopup_ButtonBtnSetTS_TextBlock_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Советник.
        /// </summary>
        public static string PositionWatchView_ToolsPanel_Btn_BindATS {
            get {
                return ResourceManager.GetString("PositionWatchView_ToolsPanel_Btn_BindATS", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть все сделки.
        /// </summary>
        public static string PositionWatchView_ToolsPanel_Btn_CloseAllPosition {
            get {
                return ResourceManager.GetString("PositionWatchView_ToolsPanel_Btn_CloseAllPosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть сделку.
        /// </summary>
        public static string PositionWatchView_ToolsPanel_Btn_ColumnCloseOrder {
            get {
                return ResourceManager.GetString("PositionWatchView_ToolsPanel_Btn_ColumnCloseOrder", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Balance.
        /// </summary>
        public static string PositionWatchViewModel_BalancePW {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_BalancePW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Equity.
        /// </summary>
        public static string PositionWatchViewModel_EquityPW {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_EquityPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Free margin.
        /// </summary>
        public static string PositionWatchViewModel_FreeMarginPW {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_FreeMarginPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Margin level.
        /// </summary>
        public static string PositionWatchViewModel_LevelPW {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_LevelPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Used margin.
        /// </summary>
        public static string PositionWatchViewModel_MarginPW {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_MarginPW", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дней.
        /// </summary>
        public static string ProfitabilityScale_HoldingLabel_Days {
            get {
                return ResourceManager.GetString("ProfitabilityScale_HoldingLabel_Days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Часов.
        /// </summary>
        public static string ProfitabilityScale_HoldingLabel_Hours {
            get {
                return ResourceManager.GetString("ProfitabilityScale_HoldingLabel_Hours", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Минут.
        /// </summary>
        public static string ProfitabilityScale_HoldingLabel_Minutes {
            get {
                return ResourceManager.GetString("ProfitabilityScale_HoldingLabel_Minutes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Секунд.
        /// </summary>
        public static string ProfitabilityScale_HoldingLabel_Seconds {
            get {
                return ResourceManager.GetString("ProfitabilityScale_HoldingLabel_Seconds", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Лет.
        /// </summary>
        public static string ProfitabilityScale_HoldingLabel_Years {
            get {
                return ResourceManager.GetString("ProfitabilityScale_HoldingLabel_Years", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string Reports_ReportsView_ChartDescription {
            get {
                return ResourceManager.GetString("Reports_ReportsView_ChartDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отображать в отчете.
        /// </summary>
        public static string Reports_ReportsView_DispalyInReport {
            get {
                return ResourceManager.GetString("Reports_ReportsView_DispalyInReport", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Balance.
        /// </summary>
        public static string ReportsView_Balance_AreaSeries2D_DataTemplate_Text {
            get {
                return ResourceManager.GetString("ReportsView_Balance_AreaSeries2D_DataTemplate_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Средний убыток :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_AverageLoss {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_AverageLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Средняя прибыль :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_AverageProfit {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_AverageProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Кол-во сделок :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_DealsCount {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_DealsCount", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Больший убыток :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_MaxLoss {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_MaxLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Большая прибыль :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_MaxProfit {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_MaxProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Меньший убыток :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_MinLoss {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_MinLoss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Меньшая прибыль :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_MinProfit {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_MinProfit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Время :.
        /// </summary>
        public static string ReportsView_BarsChart_ToolTip_Time {
            get {
                return ResourceManager.GetString("ReportsView_BarsChart_ToolTip_Time", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Equity.
        /// </summary>
        public static string ReportsView_ButtonEquity_ToolTip {
            get {
                return ResourceManager.GetString("ReportsView_ButtonEquity_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на График стоимости(баланса).
        /// </summary>
        public static string ReportsView_Chart_Balance_ToolTip {
            get {
                return ResourceManager.GetString("ReportsView_Chart_Balance_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Symbol.
        /// </summary>
        public static string ReportsView_CridColumnSymbol_Header {
            get {
                return ResourceManager.GetString("ReportsView_CridColumnSymbol_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Критерий.
        /// </summary>
        public static string ReportsView_Criterion {
            get {
                return ResourceManager.GetString("ReportsView_Criterion", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Дата.
        /// </summary>
        public static string ReportsView_Date {
            get {
                return ResourceManager.GetString("ReportsView_Date", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сделка №.
        /// </summary>
        public static string ReportsView_DealNumber {
            get {
                return ResourceManager.GetString("ReportsView_DealNumber", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Описание.
        /// </summary>
        public static string ReportsView_Description {
            get {
                return ResourceManager.GetString("ReportsView_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Profit.
        /// </summary>
        public static string ReportsView_GridColumnProfit_Header {
            get {
                return ResourceManager.GetString("ReportsView_GridColumnProfit_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Relative dealings.
        /// </summary>
        public static string ReportsView_GridColumnRelativeDealings_Header {
            get {
                return ResourceManager.GetString("ReportsView_GridColumnRelativeDealings_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Relative profit.
        /// </summary>
        public static string ReportsView_GridColumnRelativeProfit_Header {
            get {
                return ResourceManager.GetString("ReportsView_GridColumnRelativeProfit_Header", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Hold Time.
        /// </summary>
        public static string ReportsView_HoldTime {
            get {
                return ResourceManager.GetString("ReportsView_HoldTime", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на График, отображающий изменение стоимости:
        /// </summary>
        public static string ReportsView_LabelBalanceChart_Text {
            get {
                return ResourceManager.GetString("ReportsView_LabelBalanceChart_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Loss.
        /// </summary>
        public static string ReportsView_Loss {
            get {
                return ResourceManager.GetString("ReportsView_Loss", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибыльность трейдинга:.
        /// </summary>
        public static string ReportsView_TextBlockProfitabilityOfTrading_Text {
            get {
                return ResourceManager.GetString("ReportsView_TextBlockProfitabilityOfTrading_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значение.
        /// </summary>
        public static string ReportsView_Value {
            get {
                return ResourceManager.GetString("ReportsView_Value", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Объем.
        /// </summary>
        public static string ReportsView_Volume {
            get {
                return ResourceManager.GetString("ReportsView_Volume", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ок.
        /// </summary>
        public static string SelectFolderView_Btn_Ok {
            get {
                return ResourceManager.GetString("SelectFolderView_Btn_Ok", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Серая.
        /// </summary>
        public static string SettingsTab_TextBlock_Text_GraphicStyle_Gray {
            get {
                return ResourceManager.GetString("SettingsTab_TextBlock_Text_GraphicStyle_Gray", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Белая.
        /// </summary>
        public static string SettingsTab_TextBlock_Text_GraphicStyle_White {
            get {
                return ResourceManager.GetString("SettingsTab_TextBlock_Text_GraphicStyle_White", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на График стоимости.
        /// </summary>
        public static string TestingBalanceChart_Title {
            get {
                return ResourceManager.GetString("TestingBalanceChart_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск ошибок кода.
        /// </summary>
        public static string TestingLogDebug_Description {
            get {
                return ResourceManager.GetString("TestingLogDebug_Description", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Поиск ошибок кода.
        /// </summary>
        public static string TestingLogDebug_Title {
            get {
                return ResourceManager.GetString("TestingLogDebug_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры.
        /// </summary>
        public static string TestingParameters_Title {
            get {
                return ResourceManager.GetString("TestingParameters_Title", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Интервал тестирования.
        /// </summary>
        public static string TestingReportsToolBar_ButtonInterval_ToolTip {
            get {
                return ResourceManager.GetString("TestingReportsToolBar_ButtonInterval_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Обновить.
        /// </summary>
        public static string TestingReportsToolBar_ButtonRefresh_ToolTip {
            get {
                return ResourceManager.GetString("TestingReportsToolBar_ButtonRefresh_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить отчет.
        /// </summary>
        public static string TestingReportsToolBar_ButtonSave_ToolTip {
            get {
                return ResourceManager.GetString("TestingReportsToolBar_ButtonSave_ToolTip", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестирование
        ///  
        ///  советника с параметрами
        ///  
        ///  всеми типами таймфреймов
        ///   
        ///  за период c:.
        /// </summary>
        public static string TestingReportsToolBar_TextBlock_LaunchTestingText {
            get {
                return ResourceManager.GetString("TestingReportsToolBar_TextBlock_LaunchTestingText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на  по  .
        /// </summary>
        public static string TestingReportsToolBar_TextBlock_SelectRangeText {
            get {
                return ResourceManager.GetString("TestingReportsToolBar_TextBlock_SelectRangeText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выберите период тестирования.
        /// </summary>
        public static string TestingReportsToolBar_TextBlock_SelectRangeTitle {
            get {
                return ResourceManager.GetString("TestingReportsToolBar_TextBlock_SelectRangeTitle", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Параметры оптимизации.
        /// </summary>
        public static string ToolBlock_Optimization_Parameters_CommandText {
            get {
                return ResourceManager.GetString("ToolBlock_Optimization_Parameters_CommandText", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на TrailingStop.
        /// </summary>
        public static string TrailingStop {
            get {
                return ResourceManager.GetString("TrailingStop", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Значения «Уровень ТС в пунктах» и «Шаг ТС в пунктах».
        ///Данные параметры указываются в пунктах.
        ///В один пункт входят значения после запятой, например, если курс равен 1,2561, то пункт = 0,0001.
        ///В тех же случаях, когда в кавычках нет дробной части. В данном случае – «115,70», пункт = 1..
        /// </summary>
        public static string TrailingStopView_AdvancedButtonContentDefault_Text {
            get {
                return ResourceManager.GetString("TrailingStopView_AdvancedButtonContentDefault_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на На основе параметров «Уровень ТС в пунктах» и «Шаг ТС в пунктах» по мере приближения цены заранее
        ///вычисляются уровни «стопом», которые будут устанавливаться после перехода пороговой отметки..
        /// </summary>
        public static string TrailingStopView_TextBlockTrailingStopDefenition_Text {
            get {
                return ResourceManager.GetString("TrailingStopView_TextBlockTrailingStopDefenition_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пороговое значение уровня:.
        /// </summary>
        public static string TrailingStopView_TextBlockTrailingStopLevel_Text {
            get {
                return ResourceManager.GetString("TrailingStopView_TextBlockTrailingStopLevel_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаг уровня:.
        /// </summary>
        public static string TrailingStopView_TextBlockTSPipsCount_Text {
            get {
                return ResourceManager.GetString("TrailingStopView_TextBlockTSPipsCount_Text", resourceCulture);
            }
        }
    }
}
