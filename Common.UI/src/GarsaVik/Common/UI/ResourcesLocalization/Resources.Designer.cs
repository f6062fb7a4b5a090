namespace GarsaVik.Common.UI.ResourcesLocalization {
    /// <summary>
    ///   Класс ресурса со строгими типами для поиска локализованных строк и пр.
    /// </summary>
    // Этот класс был автоматически создан при помощи StronglyTypedResourceBuilder
    // класс с помощью таких средств, как ResGen или Visual Studio.
    // Чтобы добавить или удалить член, измените файл .ResX и снова запустите ResGen
    // с параметром /str или перестройте свой проект VS.
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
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
                if ((resourceMan == null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaVik.Common.UI.ResourcesLocalization.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Перезаписывает свойство CurrentUICulture текущего потока для всех
        ///   обращений к ресурсу с помощью этого класса ресурса со строгими типами.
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
        
        public static string ConfirmUserControl_Cancel {
            get {
                return ResourceManager.GetString("ConfirmUserControl_Cancel", resourceCulture);
            }
        }
        
        public static string ConfirmUserControl_No {
            get {
                return ResourceManager.GetString("ConfirmUserControl_No", resourceCulture);
            }
        }
        
        public static string ConfirmUserControl_Ok {
            get {
                return ResourceManager.GetString("ConfirmUserControl_Ok", resourceCulture);
            }
        }
        
        public static string ConfirmUserControl_Yes {
            get {
                return ResourceManager.GetString("ConfirmUserControl_Yes", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_B {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_B", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_EB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_EB", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_GB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_GB", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_KB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_KB", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_MB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_MB", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_PB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_PB", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_TB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_TB", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_YB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_YB", resourceCulture);
            }
        }
        
        public static string Converters_FileSizeConverter_ZB {
            get {
                return ResourceManager.GetString("Converters_FileSizeConverter_ZB", resourceCulture);
            }
        }
        
        public static string Dialogs_ChooseAddingIndicatorTypeDialog_AddingType_ToExistingChart {
            get {
                return ResourceManager.GetString("Dialogs_ChooseAddingIndicatorTypeDialog_AddingType_ToExistingChart", resourceCulture);
            }
        }
        
        public static string Dialogs_ChooseAddingIndicatorTypeDialog_AddingType_ToNewChart {
            get {
                return ResourceManager.GetString("Dialogs_ChooseAddingIndicatorTypeDialog_AddingType_ToNewChart", resourceCulture);
            }
        }
        
        public static string Dialogs_ChooseAddingIndicatorTypeDialog_CancelButton {
            get {
                return ResourceManager.GetString("Dialogs_ChooseAddingIndicatorTypeDialog_CancelButton", resourceCulture);
            }
        }
        
        public static string Dialogs_ChooseAddingIndicatorTypeDialog_Header {
            get {
                return ResourceManager.GetString("Dialogs_ChooseAddingIndicatorTypeDialog_Header", resourceCulture);
            }
        }
        
        public static string Dialogs_ChooseAddingIndicatorTypeDialog_Message {
            get {
                return ResourceManager.GetString("Dialogs_ChooseAddingIndicatorTypeDialog_Message", resourceCulture);
            }
        }
        
        public static string Dialogs_ChooseAddingIndicatorTypeDialog_OkButton {
            get {
                return ResourceManager.GetString("Dialogs_ChooseAddingIndicatorTypeDialog_OkButton", resourceCulture);
            }
        }
        
        public static string Dialogs_ChooseIndicatorPlace_Dialog_Header {
            get {
                return ResourceManager.GetString("Dialogs_ChooseIndicatorPlace_Dialog_Header", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Btn_Retry {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Btn_Retry", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Btn_Stop {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Btn_Stop", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Message_AdditionalCancelInfo {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Message_AdditionalCancelInfo", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Message_AdditionalErrorInfo {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Message_AdditionalErrorInfo", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Message_ClosedPositons {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Message_ClosedPositons", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Message_ErrorPositons {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Message_ErrorPositons", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Position_Amount {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Position_Amount", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Position_Number {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Position_Number", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Position_Symbol {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Position_Symbol", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_PositionCase_Plural {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_PositionCase_Plural", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_PositionCase_Singular {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_PositionCase_Singular", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_ProcessingTime {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_ProcessingTime", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositions_Title {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositions_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Btn_ClosePositions {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Btn_ClosePositions", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Message_All {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Message_All", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Message_AreYouSure {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Message_AreYouSure", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Message_CanTakeTime {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Message_CanTakeTime", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Message_Just {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Message_Just", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Message_NoOpenPositionsWithType {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Message_NoOpenPositionsWithType", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Message_Selected {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Message_Selected", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsConfirmation_Message_Separator {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsConfirmation_Message_Separator", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsOptions_Message {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsOptions_Message", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsOptions_Option_MarketProfitable {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsOptions_Option_MarketProfitable", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsOptions_Option_MarketUnprofitable {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsOptions_Option_MarketUnprofitable", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsOptions_Option_Pending {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsOptions_Option_Pending", resourceCulture);
            }
        }
        
        public static string Dialogs_ClosePositionsOptions_Title {
            get {
                return ResourceManager.GetString("Dialogs_ClosePositionsOptions_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Attention {
            get {
                return ResourceManager.GetString("Dialogs_Common_Attention", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_Apply {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_Apply", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_Cancel {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_Cancel", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_Delete {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_Delete", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_No {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_No", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_Ok {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_Ok", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_Replace {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_Replace", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_RestartLater {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_RestartLater", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_RestartNow {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_RestartNow", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_Stop {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_Stop", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Btn_Yes {
            get {
                return ResourceManager.GetString("Dialogs_Common_Btn_Yes", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_DefaultExtension {
            get {
                return ResourceManager.GetString("Dialogs_Common_DefaultExtension", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Messages_CreateDirectoryError {
            get {
                return ResourceManager.GetString("Dialogs_Common_Messages_CreateDirectoryError", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Messages_CreateFileError {
            get {
                return ResourceManager.GetString("Dialogs_Common_Messages_CreateFileError", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Messages_DeleteFileError {
            get {
                return ResourceManager.GetString("Dialogs_Common_Messages_DeleteFileError", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Messages_OpenFileError {
            get {
                return ResourceManager.GetString("Dialogs_Common_Messages_OpenFileError", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Title_Critical {
            get {
                return ResourceManager.GetString("Dialogs_Common_Title_Critical", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Title_Delete {
            get {
                return ResourceManager.GetString("Dialogs_Common_Title_Delete", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Title_Error {
            get {
                return ResourceManager.GetString("Dialogs_Common_Title_Error", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Title_Info {
            get {
                return ResourceManager.GetString("Dialogs_Common_Title_Info", resourceCulture);
            }
        }
        
        public static string Dialogs_Common_Title_Warning {
            get {
                return ResourceManager.GetString("Dialogs_Common_Title_Warning", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_AccountNumber_Title {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_AccountNumber_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_CheckBox_Tooltip {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_CheckBox_Tooltip", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_ChooseWorkspace_Header {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_ChooseWorkspace_Header", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_Color_Title {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_Color_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_Desc {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_Desc", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_Header {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_Header", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_MiniHeader {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_MiniHeader", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_Progress_Header {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_Progress_Header", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_TabSettings_Current {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_TabSettings_Current", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_TabSettings_Default {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_TabSettings_Default", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateAppCopy_TabSettings_Header {
            get {
                return ResourceManager.GetString("Dialogs_CreateAppCopy_TabSettings_Header", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Btn_Create {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Btn_Create", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Error_CommentLength {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Error_CommentLength", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Error_MaxNameLength {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Error_MaxNameLength", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Error_NameLength {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Error_NameLength", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Label_Comment {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Label_Comment", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Label_Name {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Label_Name", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Msg {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Msg", resourceCulture);
            }
        }
        
        public static string Dialogs_CreateParametersSet_Title {
            get {
                return ResourceManager.GetString("Dialogs_CreateParametersSet_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_EquityCalculation_ButtonCalculate_Text {
            get {
                return ResourceManager.GetString("Dialogs_EquityCalculation_ButtonCalculate_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_EquityCalculation_TextBlockContent_Text {
            get {
                return ResourceManager.GetString("Dialogs_EquityCalculation_TextBlockContent_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_EquityCalculation_TextBlockPopupsEquityD1_Text {
            get {
                return ResourceManager.GetString("Dialogs_EquityCalculation_TextBlockPopupsEquityD1_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_EquityCalculation_TextBlockPopupsEquityH1_Text {
            get {
                return ResourceManager.GetString("Dialogs_EquityCalculation_TextBlockPopupsEquityH1_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_EquityCalculation_TextBlockPopupsEquityM1_Text {
            get {
                return ResourceManager.GetString("Dialogs_EquityCalculation_TextBlockPopupsEquityM1_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_EquityCalculation_TextBlockPopupsEquityRemarks_Text {
            get {
                return ResourceManager.GetString("Dialogs_EquityCalculation_TextBlockPopupsEquityRemarks_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_EquityCalculation_Title {
            get {
                return ResourceManager.GetString("Dialogs_EquityCalculation_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_OpenFile_Title {
            get {
                return ResourceManager.GetString("Dialogs_OpenFile_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_ContinuousLoss {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_ContinuousLoss", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_ContinuousLossPositionsCount {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_ContinuousLossPositionsCount", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_ContinuousProfit {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_ContinuousProfit", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_ContinuousProfitPositionsCount {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_ContinuousProfitPositionsCount", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_MaxDrawdown {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_MaxDrawdown", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_MaxProfit {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_MaxProfit", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_MinBalance {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_MinBalance", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_MinMargin {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_MinMargin", resourceCulture);
            }
        }
        
        public static string Dialogs_OptimizationRestrictions_Title {
            get {
                return ResourceManager.GetString("Dialogs_OptimizationRestrictions_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_AtThePriceOf {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_AtThePriceOf", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_Btn_Install {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_Btn_Install", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_Btn_Modify {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_Btn_Modify", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_Modification_Errors_Difference {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_Modification_Errors_Difference", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_Modification_Errors_InvalidValue {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_Modification_Errors_InvalidValue", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_Modification_Title {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_Modification_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_NewValue {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_NewValue", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_OldValue {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_OldValue", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_SL {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_SL", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_Title {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_OrderInstallation_TP {
            get {
                return ResourceManager.GetString("Dialogs_OrderInstallation_TP", resourceCulture);
            }
        }
        
        public static string Dialogs_OverwriteConfirmation_FileCreated {
            get {
                return ResourceManager.GetString("Dialogs_OverwriteConfirmation_FileCreated", resourceCulture);
            }
        }
        
        public static string Dialogs_OverwriteConfirmation_FileOverwritten {
            get {
                return ResourceManager.GetString("Dialogs_OverwriteConfirmation_FileOverwritten", resourceCulture);
            }
        }
        
        public static string Dialogs_OverwriteConfirmation_FileSize {
            get {
                return ResourceManager.GetString("Dialogs_OverwriteConfirmation_FileSize", resourceCulture);
            }
        }
        
        public static string Dialogs_OverwriteConfirmation_FileWithName {
            get {
                return ResourceManager.GetString("Dialogs_OverwriteConfirmation_FileWithName", resourceCulture);
            }
        }
        
        public static string Dialogs_OverwriteConfirmation_Title {
            get {
                return ResourceManager.GetString("Dialogs_OverwriteConfirmation_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_PendingOrderModification_OpenPrice {
            get {
                return ResourceManager.GetString("Dialogs_PendingOrderModification_OpenPrice", resourceCulture);
            }
        }
        
        public static string Dialogs_PendingOrderModification_StopLoss {
            get {
                return ResourceManager.GetString("Dialogs_PendingOrderModification_StopLoss", resourceCulture);
            }
        }
        
        public static string Dialogs_PendingOrderModification_TakeProfit {
            get {
                return ResourceManager.GetString("Dialogs_PendingOrderModification_TakeProfit", resourceCulture);
            }
        }
        
        public static string Dialogs_PendingOrderModification_Volume {
            get {
                return ResourceManager.GetString("Dialogs_PendingOrderModification_Volume", resourceCulture);
            }
        }
        
        public static string Dialogs_Progress_PleaseWait {
            get {
                return ResourceManager.GetString("Dialogs_Progress_PleaseWait", resourceCulture);
            }
        }
        
        public static string Dialogs_RealSpread_Desc {
            get {
                return ResourceManager.GetString("Dialogs_RealSpread_Desc", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_Btn_Cancel {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_Btn_Cancel", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_Btn_Save {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_Btn_Save", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_CanceledAndExpiredDeals {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_CanceledAndExpiredDeals", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_CommentsToDeals {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_CommentsToDeals", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_FileName {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_FileName", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_FileType {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_FileType", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_SaveTo {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_SaveTo", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveAs_Title {
            get {
                return ResourceManager.GetString("Dialogs_SaveAs_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Btn_Cancel {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Btn_Cancel", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_AccountType {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_AccountType", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_Date {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_Date", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_From {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_From", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_Of {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_Of", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_Pages {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_Pages", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_Period {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_Period", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_ReportGeneration {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_ReportGeneration", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_ResultOfTrade {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_ResultOfTrade", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_Title {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Label_To {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Label_To", resourceCulture);
            }
        }
        
        public static string Dialogs_SaveReportProgress_Title {
            get {
                return ResourceManager.GetString("Dialogs_SaveReportProgress_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectDateRange_From_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectDateRange_From_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectDateRange_Remarks_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectDateRange_Remarks_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectDateRange_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectDateRange_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectDateRange_Title {
            get {
                return ResourceManager.GetString("Dialogs_SelectDateRange_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectDateRange_To_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectDateRange_To_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectFolder_Btn_Load {
            get {
                return ResourceManager.GetString("Dialogs_SelectFolder_Btn_Load", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectFolder_Btn_NewFolder {
            get {
                return ResourceManager.GetString("Dialogs_SelectFolder_Btn_NewFolder", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectFolder_Error {
            get {
                return ResourceManager.GetString("Dialogs_SelectFolder_Error", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectFolder_Title {
            get {
                return ResourceManager.GetString("Dialogs_SelectFolder_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectOptimizationDateRange_Remarks_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectOptimizationDateRange_Remarks_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectOptimizationDateRange_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectOptimizationDateRange_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectOptimizationDateRange_Title {
            get {
                return ResourceManager.GetString("Dialogs_SelectOptimizationDateRange_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectTestingDateRange_From_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectTestingDateRange_From_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectTestingDateRange_Including_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectTestingDateRange_Including_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectTestingDateRange_Remarks_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectTestingDateRange_Remarks_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectTestingDateRange_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectTestingDateRange_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectTestingDateRange_Title {
            get {
                return ResourceManager.GetString("Dialogs_SelectTestingDateRange_Title", resourceCulture);
            }
        }
        
        public static string Dialogs_SelectTestingDateRange_To_Text {
            get {
                return ResourceManager.GetString("Dialogs_SelectTestingDateRange_To_Text", resourceCulture);
            }
        }
        
        public static string Dialogs_Spread_Desc {
            get {
                return ResourceManager.GetString("Dialogs_Spread_Desc", resourceCulture);
            }
        }
        
        public static string Dialogs_Spread_DynamicSpread {
            get {
                return ResourceManager.GetString("Dialogs_Spread_DynamicSpread", resourceCulture);
            }
        }
        
        public static string Dialogs_Spread_FixedSpread {
            get {
                return ResourceManager.GetString("Dialogs_Spread_FixedSpread", resourceCulture);
            }
        }
        
        public static string Dialogs_Spread_RealSpread {
            get {
                return ResourceManager.GetString("Dialogs_Spread_RealSpread", resourceCulture);
            }
        }
        
        public static string Dialogs_Spread_Title {
            get {
                return ResourceManager.GetString("Dialogs_Spread_Title", resourceCulture);
            }
        }
        
        public static string Enum_FileType_CS {
            get {
                return ResourceManager.GetString("Enum_FileType_CS", resourceCulture);
            }
        }
        
        public static string Enum_FileType_HTML {
            get {
                return ResourceManager.GetString("Enum_FileType_HTML", resourceCulture);
            }
        }
        
        public static string Enum_FileType_JPEG {
            get {
                return ResourceManager.GetString("Enum_FileType_JPEG", resourceCulture);
            }
        }
        
        public static string Enum_FileType_PDF {
            get {
                return ResourceManager.GetString("Enum_FileType_PDF", resourceCulture);
            }
        }
        
        public static string Enum_FileType_PNG {
            get {
                return ResourceManager.GetString("Enum_FileType_PNG", resourceCulture);
            }
        }
        
        public static string Enum_FileType_XML {
            get {
                return ResourceManager.GetString("Enum_FileType_XML", resourceCulture);
            }
        }
        
        public static string ErrorWillBeFixed {
            get {
                return ResourceManager.GetString("ErrorWillBeFixed", resourceCulture);
            }
        }
        
        public static string InstrumentIsNotActiveDialog {
            get {
                return ResourceManager.GetString("InstrumentIsNotActiveDialog", resourceCulture);
            }
        }
        
        public static string IpExceededError {
            get {
                return ResourceManager.GetString("IpExceededError", resourceCulture);
            }
        }
        
        public static string LoginControl_ButtonAddNewAccount_Content {
            get {
                return ResourceManager.GetString("LoginControl_ButtonAddNewAccount_Content", resourceCulture);
            }
        }
        
        public static string LoginControl_MessageNoConnect_Content {
            get {
                return ResourceManager.GetString("LoginControl_MessageNoConnect_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_AuthorizationFaildMessage {
            get {
                return ResourceManager.GetString("LoginWindowControl_AuthorizationFaildMessage", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_ButtonCancelLogin_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_ButtonCancelLogin_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_ButtonOkLogin_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_ButtonOkLogin_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_ButtonRegistrationLogin_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_ButtonRegistrationLogin_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_CapsLock {
            get {
                return ResourceManager.GetString("LoginWindowControl_CapsLock", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_ComponentsLoader_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_ComponentsLoader_Title", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_ConnectionLoader_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_ConnectionLoader_Title", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_IconsLoader_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_IconsLoader_Title", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelAutomationAccount_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelAutomationAccount_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelCentreCertificate_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelCentreCertificate_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelIsSavePassord_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelIsSavePassord_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelLogin_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelLogin_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelLogin_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelLogin_Title", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelLogin_Version {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelLogin_Version", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelNameCertificate_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelNameCertificate_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelPassword_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelPassword_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelRemindPassoword_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelRemindPassoword_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelStatusCertificate_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelStatusCertificate_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_LabelStatusCertificate_Yes {
            get {
                return ResourceManager.GetString("LoginWindowControl_LabelStatusCertificate_Yes", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_Link_ForgotPassword {
            get {
                return ResourceManager.GetString("LoginWindowControl_Link_ForgotPassword", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_Link_Registration {
            get {
                return ResourceManager.GetString("LoginWindowControl_Link_Registration", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_MessageLoginEnter {
            get {
                return ResourceManager.GetString("LoginWindowControl_MessageLoginEnter", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_MessagwPasswordLength {
            get {
                return ResourceManager.GetString("LoginWindowControl_MessagwPasswordLength", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_ProfileLoader_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_ProfileLoader_Title", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_StatusCertificateNo {
            get {
                return ResourceManager.GetString("LoginWindowControl_StatusCertificateNo", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_TablesLoader_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_TablesLoader_Title", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_TextBlockErrorAccessMessage_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_TextBlockErrorAccessMessage_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_TextBlockErrorMessage_Content {
            get {
                return ResourceManager.GetString("LoginWindowControl_TextBlockErrorMessage_Content", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_TradeLoader_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_TradeLoader_Title", resourceCulture);
            }
        }
        
        public static string LoginWindowControl_UpdateLoader_Title {
            get {
                return ResourceManager.GetString("LoginWindowControl_UpdateLoader_Title", resourceCulture);
            }
        }
        
        public static string MessageNoTSending {
            get {
                return ResourceManager.GetString("MessageNoTSending", resourceCulture);
            }
        }
        
        public static string NoConnectWindow_ButtonTiteleNoConnect_Context {
            get {
                return ResourceManager.GetString("NoConnectWindow_ButtonTiteleNoConnect_Context", resourceCulture);
            }
        }
        
        public static string NoConnectWindow_MessageCaptionNoConnect {
            get {
                return ResourceManager.GetString("NoConnectWindow_MessageCaptionNoConnect", resourceCulture);
            }
        }
        
        public static string NoConnectWindow_MessageWaitConnect_Content {
            get {
                return ResourceManager.GetString("NoConnectWindow_MessageWaitConnect_Content", resourceCulture);
            }
        }
        
        public static string ParameterName {
            get {
                return ResourceManager.GetString("ParameterName", resourceCulture);
            }
        }
        
        public static string Parameters {
            get {
                return ResourceManager.GetString("Parameters", resourceCulture);
            }
        }
        
        public static string ParameterValue {
            get {
                return ResourceManager.GetString("ParameterValue", resourceCulture);
            }
        }
        
        public static string Popups_ValidationError_InvalidName {
            get {
                return ResourceManager.GetString("Popups_ValidationError_InvalidName", resourceCulture);
            }
        }
        
        public static string ProgressText {
            get {
                return ResourceManager.GetString("ProgressText", resourceCulture);
            }
        }
        
        public static string ProgressTextFinished {
            get {
                return ResourceManager.GetString("ProgressTextFinished", resourceCulture);
            }
        }
        
        public static string SelectFolderViewModel_ValidatePath_VirtualFolder {
            get {
                return ResourceManager.GetString("SelectFolderViewModel_ValidatePath_VirtualFolder", resourceCulture);
            }
        }
        
        public static string Settings_Tab_Settings_ChooseStyle_BlackWhite {
            get {
                return ResourceManager.GetString("Settings_Tab_Settings_ChooseStyle_BlackWhite", resourceCulture);
            }
        }
        
        public static string Settings_Tab_Settings_ChooseStyle_Green {
            get {
                return ResourceManager.GetString("Settings_Tab_Settings_ChooseStyle_Green", resourceCulture);
            }
        }
        
        public static string Settings_Tab_Settings_ChooseStyle_RedBlue {
            get {
                return ResourceManager.GetString("Settings_Tab_Settings_ChooseStyle_RedBlue", resourceCulture);
            }
        }
        
        public static string Settings_Tab_Settings_ChooseStyle_Yellow {
            get {
                return ResourceManager.GetString("Settings_Tab_Settings_ChooseStyle_Yellow", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_CloseTabsAndModules {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_CloseTabsAndModules", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_CompletionOfProgressBar {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_CompletionOfProgressBar", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_ConnectToServer {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_ConnectToServer", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_NotificationOfLowMargin {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_NotificationOfLowMargin", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_OccurrenceOfError {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_OccurrenceOfError", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_OpenCloseOrder {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_OpenCloseOrder", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_SystemNotification {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_SystemNotification", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_TrailingStop {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_TrailingStop", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_TransitionFromAccount {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_TransitionFromAccount", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_TrippingOrder {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_TrippingOrder", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_UpdateNotification {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_UpdateNotification", resourceCulture);
            }
        }
        
        public static string SettingsTab_Sounds_UseOfIndicatorToChart {
            get {
                return ResourceManager.GetString("SettingsTab_Sounds_UseOfIndicatorToChart", resourceCulture);
            }
        }
        
        public static string ShowError_UnauthorizedAccessException_Dialog_Text {
            get {
                return ResourceManager.GetString("ShowError_UnauthorizedAccessException_Dialog_Text", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Btn_Close {
            get {
                return ResourceManager.GetString("ShowErrorView_Btn_Close", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Btn_Send {
            get {
                return ResourceManager.GetString("ShowErrorView_Btn_Send", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Content {
            get {
                return ResourceManager.GetString("ShowErrorView_Content", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Content_Secondary {
            get {
                return ResourceManager.GetString("ShowErrorView_Content_Secondary", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Error_Content {
            get {
                return ResourceManager.GetString("ShowErrorView_Error_Content", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Error_Show_Link {
            get {
                return ResourceManager.GetString("ShowErrorView_Error_Show_Link", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Error_Show_Text {
            get {
                return ResourceManager.GetString("ShowErrorView_Error_Show_Text", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Error_TextBox_NullText {
            get {
                return ResourceManager.GetString("ShowErrorView_Error_TextBox_NullText", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Error_Title {
            get {
                return ResourceManager.GetString("ShowErrorView_Error_Title", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Restart {
            get {
                return ResourceManager.GetString("ShowErrorView_Restart", resourceCulture);
            }
        }
        
        public static string ShowErrorView_Title {
            get {
                return ResourceManager.GetString("ShowErrorView_Title", resourceCulture);
            }
        }
        
        public static string ShowMessageView_ButtonClose_Content {
            get {
                return ResourceManager.GetString("ShowMessageView_ButtonClose_Content", resourceCulture);
            }
        }
        
        public static string StatusCertificateOk_StatusCertificateOk {
            get {
                return ResourceManager.GetString("StatusCertificateOk_StatusCertificateOk", resourceCulture);
            }
        }
        
        public static string ThanksForInformation {
            get {
                return ResourceManager.GetString("ThanksForInformation", resourceCulture);
            }
        }
        
        public static string TradeConditionChangedDialog {
            get {
                return ResourceManager.GetString("TradeConditionChangedDialog", resourceCulture);
            }
        }
        
        public static string TradeVm_IpammMarketIsClosed {
            get {
                return ResourceManager.GetString("TradeVm_IpammMarketIsClosed", resourceCulture);
            }
        }
        
        public static string UpdateViewModel_AdminPrivelegiesRequired {
            get {
                return ResourceManager.GetString("UpdateViewModel_AdminPrivelegiesRequired", resourceCulture);
            }
        }
        
        public static string UpdateViewModel_CheckForUpdate {
            get {
                return ResourceManager.GetString("UpdateViewModel_CheckForUpdate", resourceCulture);
            }
        }
        
        public static string UpdateViewModel_DownloadedProgress {
            get {
                return ResourceManager.GetString("UpdateViewModel_DownloadedProgress", resourceCulture);
            }
        }
        
        public static string UpdateViewModel_ErrorUpdateChecking {
            get {
                return ResourceManager.GetString("UpdateViewModel_ErrorUpdateChecking", resourceCulture);
            }
        }
        
        public static string UpdateViewModel_ErrorUpdateCheckingWasHappen {
            get {
                return ResourceManager.GetString("UpdateViewModel_ErrorUpdateCheckingWasHappen", resourceCulture);
            }
        }
        
        public static string UpdateViewModel_UnpackingUpdate {
            get {
                return ResourceManager.GetString("UpdateViewModel_UnpackingUpdate", resourceCulture);
            }
        }
        
        public static string UpdateViewModel_WaitForConnect {
            get {
                return ResourceManager.GetString("UpdateViewModel_WaitForConnect", resourceCulture);
            }
        }
        
        public static string Validation_OutOfRange {
            get {
                return ResourceManager.GetString("Validation_OutOfRange", resourceCulture);
            }
        }
        
        public static string Validation_OutOfRange_Maximal {
            get {
                return ResourceManager.GetString("Validation_OutOfRange_Maximal", resourceCulture);
            }
        }
        
        public static string Validation_OutOfRange_Minimal {
            get {
                return ResourceManager.GetString("Validation_OutOfRange_Minimal", resourceCulture);
            }
        }
        
        public static string ViewModelNoConnect_ButtonNoConnect_Content {
            get {
                return ResourceManager.GetString("ViewModelNoConnect_ButtonNoConnect_Content", resourceCulture);
            }
        }
    }
}
