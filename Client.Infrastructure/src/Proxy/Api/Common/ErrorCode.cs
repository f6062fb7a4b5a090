/*
 * Lists the API error codes, each tagged with an ErrorSummary attribute that holds the HTTP status
 * it maps to; the status can only be read through reflection on the member. Most members take an
 * implicit value one above the member before it, so each explicit value starts a run: BadRequest
 * is 90000, InvalidInputParameter 90001 and InstrumentNotFound 90002. No two members share a
 * value. Inserting or reordering members inside a run shifts every later implicit value in that
 * run.
 */
using System.Net;

namespace Proxy.Api.Common
{
	public enum ErrorCode
	{
		/// <summary>
		/// Implicitly 0, and the only member mapped to HTTP OK.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.OK)]
		WithoutErrors,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		BadRequest = 90000,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidInputParameter,
		[ErrorSummary(System.Net.HttpStatusCode.NotFound)]
		InstrumentNotFound,
		/// <summary>
		/// 11001, the number ServerErrorCode.BuildingBarNotFound carries for this code.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.InternalServerError)]
		BuidingBarsNotFound = 11001,
		/// <summary>
		/// Unauthorized is 90003 through TradeAccountsNotFound at 90008.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.Unauthorized)]
		Unauthorized = 90003,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		Forbidden,
		[ErrorSummary(System.Net.HttpStatusCode.InternalServerError)]
		InternalServerError,
		[ErrorSummary(System.Net.HttpStatusCode.NotFound)]
		SessionNotFound,
		[ErrorSummary(System.Net.HttpStatusCode.Unauthorized)]
		AuthenticationNotAllowed,
		[ErrorSummary(System.Net.HttpStatusCode.NotFound)]
		TradeAccountsNotFound,
		/// <summary>
		/// Run from 11003: IncorrectBarsOrder is 11004, InvalidBarsParameters 11005 and
		/// InvalidTimeFrame 11006.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		LimitExceeded = 11003,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		IncorrectBarsOrder,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidBarsParameters,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidTimeFrame,
		/// <summary>
		/// Reject at 10006 and Timeout at 10012 stand alone, each set explicitly.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.ServiceUnavailable)]
		Reject = 10006,
		[ErrorSummary(System.Net.HttpStatusCode.ServiceUnavailable)]
		Timeout = 10012,
		/// <summary>
		/// Run from 10014 that rises by one per member, so NoMoney is 10019, and ends with
		/// ServerDisablesAt at 10026.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidVolume = 10014,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidPrice,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidStopLoss,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		TradeDisabled,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		MarketClosed,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		NoMoney,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		PriceChanged,
		[ErrorSummary(System.Net.HttpStatusCode.ServiceUnavailable)]
		PriceOff,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidExpiration,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		OrderChanged,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		TooManyRequests,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		NoChanges,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		ServerDisablesAt,
		/// <summary>
		/// The explicit 10031 leaves a gap after ServerDisablesAt at 10026.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.ServiceUnavailable)]
		Connection = 10031,
		/// <summary>
		/// Run from 10033: LimitVolume is 10034, InvalidTakeProfit 10035 and InvalidOrderType
		/// 10036.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		LimitOrders = 10033,
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		LimitVolume,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidTakeProfit,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidOrderType,
		/// <summary>
		/// Run from 10038: InvalidTradeSystemId is 10039, InvalidTradeSystemSessionId 10040 and
		/// PositionCantBeModified 10041.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidMagicNumber = 10038,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidTradeSystemId,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		InvalidTradeSystemSessionId,
		[ErrorSummary(System.Net.HttpStatusCode.BadRequest)]
		PositionCantBeModified,
		/// <summary>
		/// Set explicitly to 10050 rather than following PositionCantBeModified at 10041.
		/// </summary>
		[ErrorSummary(System.Net.HttpStatusCode.Forbidden)]
		MaximumAllowableBalanceExceeded = 10050
	}
}
