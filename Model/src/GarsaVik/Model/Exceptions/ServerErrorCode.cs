/*
 * Numeric error codes for the server. Nearly every non-alias member carries a
 * ServerScopeFunctionType attribute that passes the member's own name and
 * typeof(PcitureCollectionFunctionType). Values fall into ranges: 0 and 1 for success and an
 * unspecified error, 69 for cancellation, 10xxx for trade codes, 11xxx for bar and time-frame
 * codes, 12xxx for signal codes and 900xx for request and session codes. Several names are aliases
 * that reuse an earlier member's value. An alias compares equal to its target, so the two cannot
 * both appear as case labels in one switch.
 */
using Model;

namespace GarsaVik.Model.Exceptions
{
    public enum ServerErrorCode
    {
        [ServerScopeFunctionType("NoErrors", typeof(PcitureCollectionFunctionType))]
        NoErrors = 0,
        [ServerScopeFunctionType("UnknownError", typeof(PcitureCollectionFunctionType))]
        UnknownError = 1,
        /// <summary>
        /// Alias of UnknownError (1). It has no attribute of its own, so reading
        /// ServerScopeFunctionType from the Unknown field by reflection finds nothing.
        /// </summary>
        Unknown = UnknownError,
        /// <summary>
        /// Uses the same number (69) as TradeServerErrorCode.OperationCancelled, so a cast by value
        /// between the two enums keeps this meaning.
        /// </summary>
        [ServerScopeFunctionType("OperationCanceled", typeof(PcitureCollectionFunctionType))]
        OperationCanceled = 69,
        /// <summary>
        /// Each code that also exists in TradeServerErrorCode has the same number there; Reject,
        /// for example, is 10006 in both. A code found only here, such as InvalidComment 10037,
        /// becomes an unnamed value after a cast to that enum, and Enum.IsDefined reports false for
        /// it.
        /// </summary>
        [ServerScopeFunctionType("InvalidInputParameter", typeof(PcitureCollectionFunctionType))]
        InvalidInputParameter = 90001,
        [ServerScopeFunctionType("InstrumentNotFound", typeof(PcitureCollectionFunctionType))]
        InstrumentNotFound = 90002,
        [ServerScopeFunctionType("Unauthorized", typeof(PcitureCollectionFunctionType))]
        Unauthorized = 90003,
        [ServerScopeFunctionType("Forbidden", typeof(PcitureCollectionFunctionType))]
        Forbidden = 90004,
        [ServerScopeFunctionType("InternalServerError", typeof(PcitureCollectionFunctionType))]
        InternalServerError = 90005,
        [ServerScopeFunctionType("Reject", typeof(PcitureCollectionFunctionType))]
        Reject = 10006,
        [ServerScopeFunctionType("Timeout", typeof(PcitureCollectionFunctionType))]
        Timeout = 10012,
        [ServerScopeFunctionType("InvalidVolume", typeof(PcitureCollectionFunctionType))]
        InvalidVolume = 10014,
        [ServerScopeFunctionType("InvalidPrice", typeof(PcitureCollectionFunctionType))]
        InvalidPrice = 10015,
        [ServerScopeFunctionType("InvalidStopLoss", typeof(PcitureCollectionFunctionType))]
        InvalidStopLoss = 10016,
        [ServerScopeFunctionType("TradeDisabled", typeof(PcitureCollectionFunctionType))]
        TradeDisabled = 10017,
        [ServerScopeFunctionType("MarketClosed", typeof(PcitureCollectionFunctionType))]
        MarketClosed = 10018,
        /// <summary>
        /// Every value is explicit, so listing MaximumAllowableBalanceExceeded (10050) before
        /// NoMoney (10019) changes nothing. Reordering members keeps their numbers.
        /// </summary>
        [ServerScopeFunctionType("MaximumAllowableBalanceExceeded", typeof(PcitureCollectionFunctionType))]
        MaximumAllowableBalanceExceeded = 10050,
        [ServerScopeFunctionType("NoMoney", typeof(PcitureCollectionFunctionType))]
        NoMoney = 10019,
        [ServerScopeFunctionType("PriceChanged", typeof(PcitureCollectionFunctionType))]
        PriceChanged = 10020,
        [ServerScopeFunctionType("PriceOff", typeof(PcitureCollectionFunctionType))]
        PriceOff = 10021,
        [ServerScopeFunctionType("InvalidExpiration", typeof(PcitureCollectionFunctionType))]
        InvalidExpiration = 10022,
        [ServerScopeFunctionType("OrderChanged", typeof(PcitureCollectionFunctionType))]
        OrderChanged = 10023,
        [ServerScopeFunctionType("TooManyRequests", typeof(PcitureCollectionFunctionType))]
        TooManyRequests = 10024,
        [ServerScopeFunctionType("NoChanges", typeof(PcitureCollectionFunctionType))]
        NoChanges = 10025,
        [ServerScopeFunctionType("ServerDisablesAt", typeof(PcitureCollectionFunctionType))]
        ServerDisablesAt = 10026,
        [ServerScopeFunctionType("Connection", typeof(PcitureCollectionFunctionType))]
        Connection = 10031,
        [ServerScopeFunctionType("LimitOrders", typeof(PcitureCollectionFunctionType))]
        LimitOrders = 10033,
        [ServerScopeFunctionType("LimitVolume", typeof(PcitureCollectionFunctionType))]
        LimitVolume = 10034,
        [ServerScopeFunctionType("InvalidTakeProfit", typeof(PcitureCollectionFunctionType))]
        InvalidTakeProfit = 10035,
        [ServerScopeFunctionType("InvalidOrderType", typeof(PcitureCollectionFunctionType))]
        InvalidOrderType = 10036,
        [ServerScopeFunctionType("InvalidMagicNumber", typeof(PcitureCollectionFunctionType))]
        InvalidMagicNumber = 10038,
        [ServerScopeFunctionType("InvalidTradeSystemId", typeof(PcitureCollectionFunctionType))]
        InvalidTradeSystemId = 10039,
        [ServerScopeFunctionType("InvalidTradeSystemSessionId", typeof(PcitureCollectionFunctionType))]
        InvalidTradeSystemSessionId = 10040,
        [ServerScopeFunctionType("PositionCantBeModified", typeof(PcitureCollectionFunctionType))]
        PositionCantBeModified = 10041,
        [ServerScopeFunctionType("InvalidTimeFrame", typeof(PcitureCollectionFunctionType))]
        InvalidTimeFrame = 11006,
        [ServerScopeFunctionType("InvalidComment", typeof(PcitureCollectionFunctionType))]
        InvalidComment = 10037,
        [ServerScopeFunctionType("InstrumentNotActivated", typeof(PcitureCollectionFunctionType))]
        InstrumentNotActivated = 10052,
        [ServerScopeFunctionType("BuildingBarNotFound", typeof(PcitureCollectionFunctionType))]
        BuildingBarNotFound = 11001,
        [ServerScopeFunctionType("InvalidDateFormat", typeof(PcitureCollectionFunctionType))]
        InvalidDateFormat = 11002,
        [ServerScopeFunctionType("BarLimitExceeded", typeof(PcitureCollectionFunctionType))]
        BarLimitExceeded = 11003,
        [ServerScopeFunctionType("InvalidBarsOrder", typeof(PcitureCollectionFunctionType))]
        InvalidBarsOrder = 11004,
        [ServerScopeFunctionType("InvalidBarsParameters", typeof(PcitureCollectionFunctionType))]
        InvalidBarsParameters = 11005,
        [ServerScopeFunctionType("CreateSignalNotAllowed", typeof(PcitureCollectionFunctionType))]
        CreateSignalNotAllowed = 12001,
        [ServerScopeFunctionType("GetSignalsNotAllowed", typeof(PcitureCollectionFunctionType))]
        GetSignalsNotAllowed = 12001,
        [ServerScopeFunctionType("SignalNotFound", typeof(PcitureCollectionFunctionType))]
        SignalNotFound = 12003,
        [ServerScopeFunctionType("SessionNotFound", typeof(PcitureCollectionFunctionType))]
        SessionNotFound = 90006,
        [ServerScopeFunctionType("AuthorizationNotAllowed", typeof(PcitureCollectionFunctionType))]
        AuthorizationNotAllowed = 90007,
        [ServerScopeFunctionType("TradeAccountsNotFound", typeof(PcitureCollectionFunctionType))]
        TradeAccountsNotFound = 90008,
        /// <summary>
        /// Alias of TradeAccountsNotFound (90008), with no attribute of its own.
        /// </summary>
        TradeAccountWasNotFound = TradeAccountsNotFound,
        /// <summary>
        /// This code and the next one carry no ServerScopeFunctionType attribute, so an attribute
        /// lookup on either field returns nothing.
        /// </summary>
        UnableToProcessRequest = 90010,
        UserAccountIsNotVerified = 90011,
        [ServerScopeFunctionType("NoConnectionWithServer", typeof(PcitureCollectionFunctionType))]
        NoConnectionWithServer = 90009,
        /// <summary>
        /// The remaining names are aliases, each equal to an earlier member: ANS_DISCONNECTED is
        /// Connection (10031) and OK is NoErrors (0). Enum.ToString and Enum.GetName on a shared
        /// value may return either name, so compare values rather than names.
        /// </summary>
        OK = NoErrors,
        AccountNotLoggedIn = Unauthorized,
        PositionCloseReject = Reject,
        ANS_AUTHORIZATIONS_NOT_FOUND = TradeAccountsNotFound,
        ANS_NO_CONNECTION = NoConnectionWithServer,
        ANS_DISCONNECTED = Connection,
        ANS_SESSION_RECONNECT = SessionNotFound,
    }
}
