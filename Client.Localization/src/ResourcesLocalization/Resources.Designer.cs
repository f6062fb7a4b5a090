namespace GarsaVik.Client.Localization.ResourcesLocalization {
    /// <summary>
    ///   Класс ресурса со строгим типом для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан средством StronglyTypedResourceBuilder
    // с помощью такого средства, как ResGen или Visual Studio.
    // Для добавления или удаления члена измените файл .ResX и снова запустите ResGen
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaVik.Client.Localization.ResourcesLocalization.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгим типом.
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
        ///   Ищет локализованную строку, похожую на Сегодня.
        /// </summary>
        public static string AdvancedDatePicker_TodayButton_Text {
            get {
                return ResourceManager.GetString("AdvancedDatePicker_TodayButton_Text", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Синий.
        /// </summary>
        public static string AppColor_Blue {
            get {
                return ResourceManager.GetString("AppColor_Blue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Зелёный.
        /// </summary>
        public static string AppColor_Green {
            get {
                return ResourceManager.GetString("AppColor_Green", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оранжевый.
        /// </summary>
        public static string AppColor_Orange {
            get {
                return ResourceManager.GetString("AppColor_Orange", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Фиолетовый.
        /// </summary>
        public static string AppColor_Purple {
            get {
                return ResourceManager.GetString("AppColor_Purple", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Ask.
        /// </summary>
        public static string ChartMenuView_Btn_AskBid_Ask {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_AskBid_Ask", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Bid.
        /// </summary>
        public static string ChartMenuView_Btn_AskBid_Bid {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_AskBid_Bid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Заменить график.
        /// </summary>
        public static string ChartMenuView_Btn_ReplaceChart {
            get {
                return ResourceManager.GetString("ChartMenuView_Btn_ReplaceChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать баланс аккаунта.
        /// </summary>
        public static string ContextMenu_BalanceChart_ShowDepositWithdrawal {
            get {
                return ResourceManager.GetString("ContextMenu_BalanceChart_ShowDepositWithdrawal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать объемы (цвет свечей).
        /// </summary>
        public static string ContextMenu_BalanceChart_ShowVolumes {
            get {
                return ResourceManager.GetString("ContextMenu_BalanceChart_ShowVolumes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на История.
        /// </summary>
        public static string ContextMenu_Btn_DaysOnChart {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_DaysOnChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Печатать диаграмму.
        /// </summary>
        public static string ContextMenu_Btn_PrintChart {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_PrintChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить диаграмму.
        /// </summary>
        public static string ContextMenu_Btn_SaveChart {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_SaveChart", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вид сетки.
        /// </summary>
        public static string ContextMenu_Btn_SelectGrid {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_SelectGrid", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Шаблон.
        /// </summary>
        public static string ContextMenu_Btn_SelectPattern {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_SelectPattern", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Загрузить шаблон.
        /// </summary>
        public static string ContextMenu_Btn_SelectPattern_Load {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_SelectPattern_Load", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Сохранить шаблон.
        /// </summary>
        public static string ContextMenu_Btn_SelectPattern_Save {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_SelectPattern_Save", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать объемы.
        /// </summary>
        public static string ContextMenu_Btn_ShowVolumes {
            get {
                return ResourceManager.GetString("ContextMenu_Btn_ShowVolumes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Классическая.
        /// </summary>
        public static string ContextMenu_GridType_Classical {
            get {
                return ResourceManager.GetString("ContextMenu_GridType_Classical", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Клетчатая бумага.
        /// </summary>
        public static string ContextMenu_GridType_GraphPaper {
            get {
                return ResourceManager.GetString("ContextMenu_GridType_GraphPaper", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Без сетки.
        /// </summary>
        public static string ContextMenu_GridType_None {
            get {
                return ResourceManager.GetString("ContextMenu_GridType_None", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копировать в буфер.
        /// </summary>
        public static string ContextMenu_Log_CopyToClipboard {
            get {
                return ResourceManager.GetString("ContextMenu_Log_CopyToClipboard", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать всё.
        /// </summary>
        public static string ContextMenu_Log_ShowAll {
            get {
                return ResourceManager.GetString("ContextMenu_Log_ShowAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать только ошибки.
        /// </summary>
        public static string ContextMenu_Log_ShowOnlyErrors {
            get {
                return ResourceManager.GetString("ContextMenu_Log_ShowOnlyErrors", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать только информацию.
        /// </summary>
        public static string ContextMenu_Log_ShowOnlyInfo {
            get {
                return ResourceManager.GetString("ContextMenu_Log_ShowOnlyInfo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать только тестирование.
        /// </summary>
        public static string ContextMenu_Log_ShowOnlyTesting {
            get {
                return ResourceManager.GetString("ContextMenu_Log_ShowOnlyTesting", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Показывать только торговлю.
        /// </summary>
        public static string ContextMenu_Log_ShowOnlyTrading {
            get {
                return ResourceManager.GetString("ContextMenu_Log_ShowOnlyTrading", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закр.&amp;бар.
        /// </summary>
        public static string ContextMenu_ShowHide_Column_ClosePosition {
            get {
                return ResourceManager.GetString("ContextMenu_ShowHide_Column_ClosePosition", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закр. по бару.
        /// </summary>
        public static string ContextMenu_ShowHide_Column_ClosePosition_Short {
            get {
                return ResourceManager.GetString("ContextMenu_ShowHide_Column_ClosePosition_Short", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комментарий.
        /// </summary>
        public static string ContextMenu_ShowHide_Column_Comment {
            get {
                return ResourceManager.GetString("ContextMenu_ShowHide_Column_Comment", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Комиссия.
        /// </summary>
        public static string ContextMenu_ShowHide_Column_Commission {
            get {
                return ResourceManager.GetString("ContextMenu_ShowHide_Column_Commission", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Пункты.
        /// </summary>
        public static string ContextMenu_ShowHide_Column_Pips {
            get {
                return ResourceManager.GetString("ContextMenu_ShowHide_Column_Pips", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Своп.
        /// </summary>
        public static string ContextMenu_ShowHide_Column_Swap {
            get {
                return ResourceManager.GetString("ContextMenu_ShowHide_Column_Swap", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент доверия.
        /// </summary>
        public static string OptimizationChart_Header_CoefficientOfTrust {
            get {
                return ResourceManager.GetString("OptimizationChart_Header_CoefficientOfTrust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. просадка (валюта).
        /// </summary>
        public static string OptimizationChart_Header_DrawdownCurrency {
            get {
                return ResourceManager.GetString("OptimizationChart_Header_DrawdownCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. просадка (%).
        /// </summary>
        public static string OptimizationChart_Header_DrawdownPercent {
            get {
                return ResourceManager.GetString("OptimizationChart_Header_DrawdownPercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Матожидание.
        /// </summary>
        public static string OptimizationChart_Header_Expectation {
            get {
                return ResourceManager.GetString("OptimizationChart_Header_Expectation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибыль.
        /// </summary>
        public static string OptimizationChart_Header_Profit {
            get {
                return ResourceManager.GetString("OptimizationChart_Header_Profit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент прибыли.
        /// </summary>
        public static string OptimizationChart_Header_ProfitRatio {
            get {
                return ResourceManager.GetString("OptimizationChart_Header_ProfitRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего позиций.
        /// </summary>
        public static string OptimizationChart_Header_TotalPositions {
            get {
                return ResourceManager.GetString("OptimizationChart_Header_TotalPositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент доверия.
        /// </summary>
        public static string OptimizationChart_Parameters_CoefficientOfTrust {
            get {
                return ResourceManager.GetString("OptimizationChart_Parameters_CoefficientOfTrust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. просадка.
        /// </summary>
        public static string OptimizationChart_Parameters_DrawdownCurrency {
            get {
                return ResourceManager.GetString("OptimizationChart_Parameters_DrawdownCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Макс. просадка (%).
        /// </summary>
        public static string OptimizationChart_Parameters_DrawdownPercent {
            get {
                return ResourceManager.GetString("OptimizationChart_Parameters_DrawdownPercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Матожидание, %.
        /// </summary>
        public static string OptimizationChart_Parameters_Expectation {
            get {
                return ResourceManager.GetString("OptimizationChart_Parameters_Expectation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибыль.
        /// </summary>
        public static string OptimizationChart_Parameters_Profit {
            get {
                return ResourceManager.GetString("OptimizationChart_Parameters_Profit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент прибыли.
        /// </summary>
        public static string OptimizationChart_Parameters_ProfitRatio {
            get {
                return ResourceManager.GetString("OptimizationChart_Parameters_ProfitRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего позиций.
        /// </summary>
        public static string OptimizationChart_Parameters_TotalPositions {
            get {
                return ResourceManager.GetString("OptimizationChart_Parameters_TotalPositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент доверия.
        /// </summary>
        public static string OptimizationChart_Tooltip_CoefficientOfTrust {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_CoefficientOfTrust", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальная просадка (валюта).
        /// </summary>
        public static string OptimizationChart_Tooltip_DrawdownCurrency {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_DrawdownCurrency", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Максимальная просадка (%).
        /// </summary>
        public static string OptimizationChart_Tooltip_DrawdownPercent {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_DrawdownPercent", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Матожидание.
        /// </summary>
        public static string OptimizationChart_Tooltip_Expectation {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_Expectation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выходные параметры.
        /// </summary>
        public static string OptimizationChart_Tooltip_OutputParameters {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_OutputParameters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Прибыль.
        /// </summary>
        public static string OptimizationChart_Tooltip_Profit {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_Profit", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Коэффициент прибыли.
        /// </summary>
        public static string OptimizationChart_Tooltip_ProfitRatio {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_ProfitRatio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Всего позиций.
        /// </summary>
        public static string OptimizationChart_Tooltip_TotalPositions {
            get {
                return ResourceManager.GetString("OptimizationChart_Tooltip_TotalPositions", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}
        ///Файл создан..
        /// </summary>
        public static string Programing_Create_Dialog_FileCreated {
            get {
                return ResourceManager.GetString("Programing_Create_Dialog_FileCreated", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на {0}
        ///Файл загружен..
        /// </summary>
        public static string Programing_Load_Dialog_FileLoaded {
            get {
                return ResourceManager.GetString("Programing_Load_Dialog_FileLoaded", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Копировать.
        /// </summary>
        public static string Programming_EditorWindow_Copy {
            get {
                return ResourceManager.GetString("Programming_EditorWindow_Copy", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вырезать.
        /// </summary>
        public static string Programming_EditorWindow_Cut {
            get {
                return ResourceManager.GetString("Programming_EditorWindow_Cut", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Удалить.
        /// </summary>
        public static string Programming_EditorWindow_Delete {
            get {
                return ResourceManager.GetString("Programming_EditorWindow_Delete", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вставить.
        /// </summary>
        public static string Programming_EditorWindow_Paste {
            get {
                return ResourceManager.GetString("Programming_EditorWindow_Paste", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Повторить.
        /// </summary>
        public static string Programming_EditorWindow_Redo {
            get {
                return ResourceManager.GetString("Programming_EditorWindow_Redo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Выделить всё.
        /// </summary>
        public static string Programming_EditorWindow_SelectAll {
            get {
                return ResourceManager.GetString("Programming_EditorWindow_SelectAll", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отменить.
        /// </summary>
        public static string Programming_EditorWindow_Undo {
            get {
                return ResourceManager.GetString("Programming_EditorWindow_Undo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите закрыть все вкладки?.
        /// </summary>
        public static string Programming_MessageCloseAllTabs {
            get {
                return ResourceManager.GetString("Programming_MessageCloseAllTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось закрыть все вкладки..
        /// </summary>
        public static string Programming_MessageCloseAllTabsIssue {
            get {
                return ResourceManager.GetString("Programming_MessageCloseAllTabsIssue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите закрыть все вкладки кроме этой?.
        /// </summary>
        public static string Programming_MessageCloseOtherTabs {
            get {
                return ResourceManager.GetString("Programming_MessageCloseOtherTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось закрыть все вкладки кроме &rsquo;NAME&rsquo;..
        /// </summary>
        public static string Programming_MessageCloseOtherTabsIssue {
            get {
                return ResourceManager.GetString("Programming_MessageCloseOtherTabsIssue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Продолжить закрытия вкладок, что обернулось ошибкой?.
        /// </summary>
        public static string Programming_MessageContinueClosingTabs {
            get {
                return ResourceManager.GetString("Programming_MessageContinueClosingTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось закрыть вкладку &quot;NAME&quot;..
        /// </summary>
        public static string Programming_MessageContinueClosingTabsIssue {
            get {
                return ResourceManager.GetString("Programming_MessageContinueClosingTabsIssue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть все вкладки кроме этой.
        /// </summary>
        public static string Programming_TabItem_ContextMenu_CloseAllButThis {
            get {
                return ResourceManager.GetString("Programming_TabItem_ContextMenu_CloseAllButThis", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть все вкладки.
        /// </summary>
        public static string Programming_TabItem_ContextMenu_CloseAllTabs {
            get {
                return ResourceManager.GetString("Programming_TabItem_ContextMenu_CloseAllTabs", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Закрыть вкладку.
        /// </summary>
        public static string Programming_TabItem_ContextMenu_CloseTab {
            get {
                return ResourceManager.GetString("Programming_TabItem_ContextMenu_CloseTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Вы действительно хотите закрыть &quot;NAME&quot; вкладку?.
        /// </summary>
        public static string TabControl_MessageCloseTab {
            get {
                return ResourceManager.GetString("TabControl_MessageCloseTab", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Не удалось закрыть вкладку &quot;NAME&quot;..
        /// </summary>
        public static string TabControl_MessageCloseTabIssue {
            get {
                return ResourceManager.GetString("TabControl_MessageCloseTabIssue", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Анализ.
        /// </summary>
        public static string WorkspaceManagement_ButtonWorkSpaceAnalyse_Content {
            get {
                return ResourceManager.GetString("WorkspaceManagement_ButtonWorkSpaceAnalyse_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Оптимизация.
        /// </summary>
        public static string WorkspaceManagement_ButtonWorkSpaceOptimization_Content {
            get {
                return ResourceManager.GetString("WorkspaceManagement_ButtonWorkSpaceOptimization_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Программирование.
        /// </summary>
        public static string WorkspaceManagement_ButtonWorkSpaceProgramming_Content {
            get {
                return ResourceManager.GetString("WorkspaceManagement_ButtonWorkSpaceProgramming_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчёты.
        /// </summary>
        public static string WorkspaceManagement_ButtonWorkSpaceReports_Content {
            get {
                return ResourceManager.GetString("WorkspaceManagement_ButtonWorkSpaceReports_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Отчёты тестирования.
        /// </summary>
        public static string WorkspaceManagement_ButtonWorkSpaceTestingReports_Content {
            get {
                return ResourceManager.GetString("WorkspaceManagement_ButtonWorkSpaceTestingReports_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Тестирование.
        /// </summary>
        public static string WorkspaceManagement_ButtonWorkSpaceTestingStrategy_Content {
            get {
                return ResourceManager.GetString("WorkspaceManagement_ButtonWorkSpaceTestingStrategy_Content", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Ищет локализованную строку, похожую на Торговля.
        /// </summary>
        public static string WorkspaceManagement_ButtonWorkSpaceTrade_Content {
            get {
                return ResourceManager.GetString("WorkspaceManagement_ButtonWorkSpaceTrade_Content", resourceCulture);
            }
        }
    }
}
