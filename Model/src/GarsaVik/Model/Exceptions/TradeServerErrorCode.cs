/*
 * Error codes for the trade server. Most members carry a TradeServerErrorInfoAttribute holding a
 * code number and an HttpStatusCode from System.Net. For members from 10006 upward, the attribute
 * number equals the enum value. The 900xx request codes instead carry short numbers from 1 to 5,
 * and success carries 10000 rather than 0.
 */
using System.Net;

using Model;

namespace GarsaVik.Model.Exceptions
{
    public enum TradeServerErrorCode
    {
        /// <summary>
        /// Has no attribute, so a lookup of TradeServerErrorInfoAttribute on this field returns
        /// nothing. Its number, 69, matches ServerErrorCode.OperationCanceled.
        /// </summary>
        OperationCancelled = 69,

        /// <summary>
        /// The attribute number (10000) differs from the enum value (0), so code reading the
        /// attribute sees 10000 together with HTTP 200 OK.
        /// </summary>
        [TradeServerErrorInfoAttribute(10000, HttpStatusCode.OK)]
        WithoutErrors = 0,
        /// <summary>
        /// Alias of WithoutErrors (0), with no attribute of its own.
        /// </summary>
        NoError = WithoutErrors,

        /// <summary>
        /// Here the attribute number and the enum value are both 90000, paired with HTTP 400.
        /// </summary>
        [TradeServerErrorInfoAttribute(90000, HttpStatusCode.BadRequest)]
        BadRequest = 90000,

        /// <summary>
        /// For this member and the next four, the attribute number is the enum value minus 90000:
        /// 90001 maps to 1, and so on up to 90005 mapping to 5.
        /// </summary>
        [TradeServerErrorInfoAttribute(1, HttpStatusCode.BadRequest)]
        InvalidInputParameter = 90001,

        [TradeServerErrorInfoAttribute(2, HttpStatusCode.NotFound)]
        InstrumentNotFound = 90002,

        [TradeServerErrorInfoAttribute(3, HttpStatusCode.NotFound)]
        Unauthorized = 90003,

        [TradeServerErrorInfoAttribute(4, HttpStatusCode.Forbidden)]
        Forbidden = 90004,

        [TradeServerErrorInfoAttribute(5, HttpStatusCode.InternalServerError)]
        InternalServerError = 90005,
        /// <summary>
        /// From here on, the attribute number repeats the enum value. Timeout, for example, is
        /// 10012 and carries 10012 with HTTP 503 ServiceUnavailable.
        /// </summary>
        [TradeServerErrorInfoAttribute(10006, HttpStatusCode.ServiceUnavailable)]
        Reject = 10006,
        [TradeServerErrorInfoAttribute(10012, HttpStatusCode.ServiceUnavailable)]
        Timeout = 10012,
        [TradeServerErrorInfoAttribute(10014, HttpStatusCode.BadRequest)]
        InvalidVolume = 10014,
        [TradeServerErrorInfoAttribute(10015, HttpStatusCode.BadRequest)]
        InvalidPrice = 10015,
        [TradeServerErrorInfoAttribute(10016, HttpStatusCode.BadRequest)]
        InvalidStopLoss = 10016,
        [TradeServerErrorInfoAttribute(10017, HttpStatusCode.Forbidden)]
        TradeDisabled = 10017,
        [TradeServerErrorInfoAttribute(10018, HttpStatusCode.Forbidden)]
        MarketClosed = 10018,
        [TradeServerErrorInfoAttribute(10019, HttpStatusCode.Forbidden)]
        NoMoney = 10019,
        [TradeServerErrorInfoAttribute(10020, HttpStatusCode.Forbidden)]
        PriceChanged = 10020,
        [TradeServerErrorInfoAttribute(10021, HttpStatusCode.ServiceUnavailable)]
        PriceOff = 10021,
        [TradeServerErrorInfoAttribute(10022, HttpStatusCode.BadRequest)]
        InvalidExpiration = 10022,
        [TradeServerErrorInfoAttribute(10023, HttpStatusCode.Forbidden)]
        OrderChanged = 10023,
        [TradeServerErrorInfoAttribute(10024, HttpStatusCode.Forbidden)]
        TooManyRequests = 10024,
        [TradeServerErrorInfoAttribute(10025, HttpStatusCode.BadRequest)]
        NoChanges = 10025,
        [TradeServerErrorInfoAttribute(10026, HttpStatusCode.Forbidden)]
        ServerDisablesAt = 10026,
        [TradeServerErrorInfoAttribute(10031, HttpStatusCode.ServiceUnavailable)]
        Connection = 10031,
        [TradeServerErrorInfoAttribute(10033, HttpStatusCode.Forbidden)]
        LimitOrders = 10033,
        [TradeServerErrorInfoAttribute(10034, HttpStatusCode.Forbidden)]
        LimitVolume = 10034,
        [TradeServerErrorInfoAttribute(10035, HttpStatusCode.BadRequest)]
        InvalidTakeProfit = 10035,
        [TradeServerErrorInfoAttribute(10036, HttpStatusCode.BadRequest)]
        InvalidOrderType = 10036,
        [TradeServerErrorInfoAttribute(10038, HttpStatusCode.BadRequest)]
        InvalidMagicNumber = 10038,
        [TradeServerErrorInfoAttribute(10039, HttpStatusCode.BadRequest)]
        InvalidTradeSystemId = 10039,
        [TradeServerErrorInfoAttribute(10040, HttpStatusCode.BadRequest)]
        InvalidTradeSystemSessionId = 10040,
        [TradeServerErrorInfoAttribute(10041, HttpStatusCode.BadRequest)]
        PositionCantBeModified = 10041,
        [TradeServerErrorInfoAttribute(10050, HttpStatusCode.Forbidden)]
        MaximumAllowableBalanceExceeded = 10050,
        /// <summary>
        /// PriceIsNotValid (10051) has no counterpart in ServerErrorCode, so casting it there
        /// yields an unnamed value.
        /// </summary>
        [TradeServerErrorInfoAttribute(10051, HttpStatusCode.Forbidden)]
        PriceIsNotValid = 10051,
        [TradeServerErrorInfoAttribute(10052, HttpStatusCode.Forbidden)]
        InstrumentNotActivated = 10052,
        [TradeServerErrorInfoAttribute(11006, HttpStatusCode.BadRequest)]
        InvalidTimeFrame = 11006,
    }
}
