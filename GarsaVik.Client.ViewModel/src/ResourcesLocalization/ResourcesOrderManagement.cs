/*
 * Gives typed, static access to the localized strings of one embedded resource set. Every string
 * property reads its value through a single lazily created ResourceManager, passing a key spelled
 * like the property's own name and the culture held in Culture. When Culture is null, the manager
 * uses the calling thread's CurrentUICulture. A key missing for that culture falls back through
 * parent cultures to the neutral resources.
 */
namespace GarsaVik.Client.ViewModel.ResourcesLocalization
{
    /// <summary>
    ///     A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class ResourcesOrderManagement {
        
        /// <summary>
        /// Null until the first read of ResourceManager, then holds the one manager reused by every
        /// lookup in the class.
        /// </summary>
        private static global::System.Resources.ResourceManager resourceMan;
        
        /// <summary>
        /// Stays null unless Culture is set; a null culture makes GetString use the current
        /// thread's CurrentUICulture.
        /// </summary>
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// Internal and empty, because every member is static and no instance is ever needed to
        /// read a string.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal ResourcesOrderManagement() {
        }
        
        /// <summary>
        ///     Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                // Created on first access without a lock. Two threads reading at the same moment
                // may each build a manager; the field keeps whichever is assigned last, and both
                // read the same resources.
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must equal the namespace-qualified name of the embedded
                    // .resources file in this assembly. If they differ, the first string lookup
                    // throws MissingManifestResourceException.
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaVik.Client.ViewModel.ResourcesLocalization.ResourcesOrderManagement", typeof(ResourcesOrderManagement).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///     Overrides the current thread's CurrentUICulture property for all
        ///     resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            // Static, so a value set here changes the culture of every later lookup through this
            // class in the whole application domain, not only on the setting thread.
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        /// Each property asks for a key spelled exactly like the property. A key absent from the
        /// chosen culture and all its fallbacks makes the property return null rather than throw.
        /// </summary>
        public static string BaseOperationOrderViewModel_AccessErrorMessage {
            get {
                // resourceCulture is read on every call, so a change to Culture applies to the
                // next read; strings already handed out keep their old text.
                return ResourceManager.GetString("BaseOperationOrderViewModel_AccessErrorMessage", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_CommentLengthExceeded {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_CommentLengthExceeded", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_CurrentPriceErrorMessage {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_CurrentPriceErrorMessage", resourceCulture);
            }
        }
        
        /// <summary>
        /// Nothing is stored per property: each read goes back to ResourceManager, which keeps
        /// loaded resource sets per culture, so repeated reads do not reload the file.
        /// </summary>
        public static string BaseOperationOrderViewModel_GridColumnOverNightSwap_Header {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_GridColumnOverNightSwap_Header", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_InvalidIpammLotSize_Tooltip", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LabelGeneralOrderInfo_Content {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LabelGeneralOrderInfo_Content", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LabelPrice_Content {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LabelPrice_Content", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LotGreaterTradeConditionMaxLot {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LotGreaterTradeConditionMaxLot", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LotIsNull {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LotIsNull", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LotLessAllowableMinStep {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LotLessAllowableMinStep", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LotLessTradeConditionMinLotClose {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LotLessTradeConditionMinLotClose", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LotLessTradeConditionMinLotOpening {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LotLessTradeConditionMinLotOpening", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_LotLessTradeConditionStepLotChange {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_LotLessTradeConditionStepLotChange", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_MaxLotCount {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_MaxLotCount", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_NegativeValueErrorMessage {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_NegativeValueErrorMessage", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_OrderTypeEnum_Market {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_OrderTypeEnum_Market", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_OrderTypeEnum_Pending {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_OrderTypeEnum_Pending", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_StopLossGreaterCurrentPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_StopLossGreaterCurrentPrice", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_StopLossGreaterPendingPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_StopLossGreaterPendingPrice", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_StopLossGreaterThenAllowableIpammStopLoss {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_StopLossGreaterThenAllowableIpammStopLoss", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_StopLossLessCurrentPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_StopLossLessCurrentPrice", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_StopLossLessPendingPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_StopLossLessPendingPrice", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_TakeProfitGreaterCurrentPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_TakeProfitGreaterCurrentPrice", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_TakeProfitGreaterPendingPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_TakeProfitGreaterPendingPrice", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_TakeProfitLessCurrentPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_TakeProfitLessCurrentPrice", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_TakeProfitLessPendingPrice {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_TakeProfitLessPendingPrice", resourceCulture);
            }
        }
        
        /// <summary>
        /// Renaming a property does not rename its key. The string literal and the entry in the
        /// resource file must change together, or the lookup returns null.
        /// </summary>
        public static string BaseOperationOrderViewModel_ValueIsNull {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_ValueIsNull", resourceCulture);
            }
        }
        
        public static string BaseOperationOrderViewModel_Zero_StopLoss {
            get {
                return ResourceManager.GetString("BaseOperationOrderViewModel_Zero_StopLoss", resourceCulture);
            }
        }
        
        public static string BaseOperationView_BrokerInfo_CancelPendingOrder {
            get {
                return ResourceManager.GetString("BaseOperationView_BrokerInfo_CancelPendingOrder", resourceCulture);
            }
        }
        
        public static string BaseOperationView_BrokerInfo_Closed {
            get {
                return ResourceManager.GetString("BaseOperationView_BrokerInfo_Closed", resourceCulture);
            }
        }
        
        public static string BaseOperationView_BrokerInfo_ExecutedSuccessfully {
            get {
                return ResourceManager.GetString("BaseOperationView_BrokerInfo_ExecutedSuccessfully", resourceCulture);
            }
        }
        
        public static string BaseOperationView_BrokerInfo_Modify {
            get {
                return ResourceManager.GetString("BaseOperationView_BrokerInfo_Modify", resourceCulture);
            }
        }
        
        public static string BaseOperationView_BrokerInfo_SetPendingOrder {
            get {
                return ResourceManager.GetString("BaseOperationView_BrokerInfo_SetPendingOrder", resourceCulture);
            }
        }
        
        public static string BaseOperationView_LabelComment_Content {
            get {
                return ResourceManager.GetString("BaseOperationView_LabelComment_Content", resourceCulture);
            }
        }
        
        public static string BaseOperationView_LabelDeviation_Content {
            get {
                return ResourceManager.GetString("BaseOperationView_LabelDeviation_Content", resourceCulture);
            }
        }
        
        public static string BaseOperationView_LabelStopLoss_Content {
            get {
                return ResourceManager.GetString("BaseOperationView_LabelStopLoss_Content", resourceCulture);
            }
        }
        
        public static string BaseOperationView_LabelSymbol_Content {
            get {
                return ResourceManager.GetString("BaseOperationView_LabelSymbol_Content", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled TakeProffit here and must match the resource file letter for letter;
        /// changing the spelling on only one side makes this property return null.
        /// </summary>
        public static string BaseOperationView_LabelTakeProffit_Content {
            get {
                return ResourceManager.GetString("BaseOperationView_LabelTakeProffit_Content", resourceCulture);
            }
        }
        
        public static string BaseOperationView_LabelTypeOrder_Content {
            get {
                return ResourceManager.GetString("BaseOperationView_LabelTypeOrder_Content", resourceCulture);
            }
        }
        
        public static string BaseOrderViewModel_TooltipForDisabledComment {
            get {
                return ResourceManager.GetString("BaseOrderViewModel_TooltipForDisabledComment", resourceCulture);
            }
        }
        
        public static string CloseOrderView_ButtonMod_Content {
            get {
                return ResourceManager.GetString("CloseOrderView_ButtonMod_Content", resourceCulture);
            }
        }
        
        public static string CloseOrderView_LabelTotalProfit_Content {
            get {
                return ResourceManager.GetString("CloseOrderView_LabelTotalProfit_Content", resourceCulture);
            }
        }
        
        public static string CloseOrderViewModel_ButtonClose_Content {
            get {
                return ResourceManager.GetString("CloseOrderViewModel_ButtonClose_Content", resourceCulture);
            }
        }
        
        public static string CloseOrderViewModel_ButtonCloseOrder_Content {
            get {
                return ResourceManager.GetString("CloseOrderViewModel_ButtonCloseOrder_Content", resourceCulture);
            }
        }
        
        public static string CloseOrderViewModel_ButtonModOrder_Content {
            get {
                return ResourceManager.GetString("CloseOrderViewModel_ButtonModOrder_Content", resourceCulture);
            }
        }
        
        public static string CloseOrderViewModel_LoggerMessagePositionChanged {
            get {
                return ResourceManager.GetString("CloseOrderViewModel_LoggerMessagePositionChanged", resourceCulture);
            }
        }
        
        public static string CloseOrderViewModel_LoggerMessagePositionClosed {
            get {
                return ResourceManager.GetString("CloseOrderViewModel_LoggerMessagePositionClosed", resourceCulture);
            }
        }
        
        /// <summary>
        /// Adding a string takes both a resource file entry and a property whose literal matches
        /// that entry's name; either one alone yields no usable text.
        /// </summary>
        public static string ExpirableOrderViewModel_PendingPriceCannotBeZero {
            get {
                return ResourceManager.GetString("ExpirableOrderViewModel_PendingPriceCannotBeZero", resourceCulture);
            }
        }
        
        public static string ExpirableOrderViewModel_PendingPriceGreaterCurrentPrice {
            get {
                return ResourceManager.GetString("ExpirableOrderViewModel_PendingPriceGreaterCurrentPrice", resourceCulture);
            }
        }
        
        public static string ExpirableOrderViewModel_PendingPriceLessCurrentPrice {
            get {
                return ResourceManager.GetString("ExpirableOrderViewModel_PendingPriceLessCurrentPrice", resourceCulture);
            }
        }
        
        public static string ExpirableOrderViewModel_PendingPriceLessThanZero {
            get {
                return ResourceManager.GetString("ExpirableOrderViewModel_PendingPriceLessThanZero", resourceCulture);
            }
        }
        
        public static string ExpirableOrderViewModel_TimeHasExpired {
            get {
                return ResourceManager.GetString("ExpirableOrderViewModel_TimeHasExpired", resourceCulture);
            }
        }
        
        public static string ModificationPendingOrderView_ButtonDel_Content {
            get {
                return ResourceManager.GetString("ModificationPendingOrderView_ButtonDel_Content", resourceCulture);
            }
        }
        
        public static string ModificationPendingOrderView_ButtonModPendingOrder_Content {
            get {
                return ResourceManager.GetString("ModificationPendingOrderView_ButtonModPendingOrder_Content", resourceCulture);
            }
        }
        
        public static string ModificationPendingOrderViewModel_LoggerMessagePendingOrderModify {
            get {
                return ResourceManager.GetString("ModificationPendingOrderViewModel_LoggerMessagePendingOrderModify", resourceCulture);
            }
        }
        
        public static string OpenOrderView_ButtonBuy_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_ButtonBuy_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderView_ButtonSell_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_ButtonSell_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderView_ButtonSendPending_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_ButtonSendPending_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderView_ExecutionType {
            get {
                return ResourceManager.GetString("OpenOrderView_ExecutionType", resourceCulture);
            }
        }
        
        public static string OpenOrderView_LabelCommission_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_LabelCommission_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderView_LabelEfflux_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_LabelEfflux_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderView_LabelSpread_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_LabelSpread_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderView_LabelTotalvalue_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_LabelTotalvalue_Content", resourceCulture);
            }
        }
        
        /// <summary>
        /// The key is spelled TypePedingOrder here and must match the resource file exactly;
        /// changing only one side makes this property return null.
        /// </summary>
        public static string OpenOrderView_LabelTypePedingOrder_Content {
            get {
                return ResourceManager.GetString("OpenOrderView_LabelTypePedingOrder_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderViewModel_AtPrice {
            get {
                return ResourceManager.GetString("OpenOrderViewModel_AtPrice", resourceCulture);
            }
        }
        
        public static string OpenOrderViewModel_ButtonSendNewOrder_Content {
            get {
                return ResourceManager.GetString("OpenOrderViewModel_ButtonSendNewOrder_Content", resourceCulture);
            }
        }
        
        public static string OpenOrderViewModel_Deviation {
            get {
                return ResourceManager.GetString("OpenOrderViewModel_Deviation", resourceCulture);
            }
        }
        
        public static string OpenOrderViewModel_LoggerMessagePendingPositionOpenForTool {
            get {
                return ResourceManager.GetString("OpenOrderViewModel_LoggerMessagePendingPositionOpenForTool", resourceCulture);
            }
        }
        
        public static string OpenOrderViewModel_LoggerMessagePositionOpenForTool {
            get {
                return ResourceManager.GetString("OpenOrderViewModel_LoggerMessagePositionOpenForTool", resourceCulture);
            }
        }
        
        public static string OpenOrderViewModel_Lots {
            get {
                return ResourceManager.GetString("OpenOrderViewModel_Lots", resourceCulture);
            }
        }
        
        public static string OpenOrderViewModel_Type {
            get {
                return ResourceManager.GetString("OpenOrderViewModel_Type", resourceCulture);
            }
        }
        
        public static string OrderOperations_Messages_Confirmation_Open_Buy {
            get {
                return ResourceManager.GetString("OrderOperations_Messages_Confirmation_Open_Buy", resourceCulture);
            }
        }
        
        public static string OrderOperations_Messages_Confirmation_Open_Sell {
            get {
                return ResourceManager.GetString("OrderOperations_Messages_Confirmation_Open_Sell", resourceCulture);
            }
        }
        
        public static string PositionWatchViewModel_CellDrag_Errors_Pending {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_CellDrag_Errors_Pending", resourceCulture);
            }
        }
        
        public static string PositionWatchViewModel_CellDrag_Errors_SL {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_CellDrag_Errors_SL", resourceCulture);
            }
        }
        
        public static string PositionWatchViewModel_CellDrag_Errors_TP {
            get {
                return ResourceManager.GetString("PositionWatchViewModel_CellDrag_Errors_TP", resourceCulture);
            }
        }
        
        /// <summary>
        /// Like every property here, this one is read-only and static, so callers get the text for
        /// the culture in effect at the moment of the read.
        /// </summary>
        public static string UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_At {
            get {
                return ResourceManager.GetString("UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_At", resourceCulture);
            }
        }
        
        public static string UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_To {
            get {
                return ResourceManager.GetString("UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_To", resourceCulture);
            }
        }
    }
}
