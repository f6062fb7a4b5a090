/*
 * Declares the WCF web contract for bar history: bar lists, byte-array bar packs, bars still being
 * built, bar changes, holidays and last ticks. Twelve of the sixteen operations form pairs in
 * which the Ask member has the same input and output types as its partner. Every reply is JSON.
 * Each POST binds its single parameter as the request body, and the three GET operations take no
 * parameters.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using Proxy.Api.Bars.DTO;

namespace Proxy.Api.Bars
{
	[ServiceContract]
	public interface IBarsService
	{
		/// <summary>
		/// Returns lists of bars keyed by Guid, whereas GetBars returns one flat list.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-bars-mobile", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		Dictionary<Guid, List<BarDto>> GetBarsMobile(BarGetMobileDto input);

		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-ask-bars-mobile", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		Dictionary<Guid, List<BarDto>> GetAskBarsMobile(BarGetMobileDto input);

		/// <summary>
		/// Takes a PeriodBarGetDto where GetBarsPack takes a BarGetDto; both pack operations return
		/// a byte array instead of BarDto objects.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-bars-pack-period", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		byte[] GetBarsPackByPeriod(PeriodBarGetDto input);

		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-ask-bars-pack-period", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		byte[] GetAskBarsPackByPeriod(PeriodBarGetDto input);

		/// <summary>
		/// Batch form of GetBuildingBar: it takes an array of BarBuildDto and returns one list of
		/// BarsBuildDto.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-building-bars", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		List<BarsBuildDto> GetBuildingBars(BarBuildDto[] input);

		[WebInvoke(UriTemplate = "/bars-history/get-building-ask-bars", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		List<BarsBuildDto> GetBuildingAskBars(BarBuildDto[] input);

		/// <summary>
		/// The bar-change queries take one BarChangesItemDto and return a list of BarChangedDto.
		/// </summary>
		[WebInvoke(UriTemplate = "/bars-history/get-ask-bar-changes", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		List<BarChangedDto> GetAskBarChanges(BarChangesItemDto input);

		[WebInvoke(UriTemplate = "/bars-history/get-bar-changes", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		List<BarChangedDto> GetBarChanges(BarChangesItemDto input);

		/// <summary>
		/// GET with no body.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-last-change", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
		BarTimestampDto GetLastChange();

		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-bars-pack", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		byte[] GetBarsPack(BarGetDto input);

		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-ask-bars-pack", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		byte[] GetAskBarsPack(BarGetDto input);

		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-bars", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		List<BarDto> GetBars(BarGetDto input);

		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-ask-bars", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		List<BarDto> GetAskBars(BarGetDto input);

		/// <summary>
		/// Single-input form of GetBuildingBars, returning one BarDto instead of a list.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-building-bar", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		BarDto GetBuildingBar(BarBuildDto input);

		/// <summary>
		/// The spelling holydays is part of the URI template, so clients must use it exactly as
		/// written.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-holydays", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
		List<DateTimeRangeDto> GetHolydays();

		/// <summary>
		/// Returns QuoteDto items rather than bars, from a GET that takes no parameters.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/bars-history/get-last-ticks", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
		List<QuoteDto> GetLastTicks();
	}
}
