/*
 * Declares the WCF web contract for trading: opening, modifying, closing and cancelling positions
 * and pending orders, and reading positions, trade conditions, commissions, instruments, accounts
 * and SL history. Every operation replies in JSON, and the client waits for each reply. Three
 * operations take no parameters and use GET. Every other operation is a POST whose single DTO or
 * Guid parameter is bound as the request body; GetClosedPositions also takes a URI segment. Ten
 * operations also carry an OperationId attribute that holds a fixed identifier.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;
using GarsaVik.DTO;

namespace GarsaVik.PP.Infrastructure.External.Contracts
{
	[ServiceContract]
	public interface ITradeService
	{
		/// <summary>
		/// The OrderOpenInputDTO is the whole request body; Modify, ModifyPendingOrder, Close and
		/// Cancel have the same shape, and each returns a PositionOutputDTO.
		/// </summary>
		[WebInvoke(UriTemplate = "/trade/open-position", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationId("381A5C1C-9775-410D-BB4E-DF96F54ECABD")]
		[OperationContract]
		PositionOutputDTO Open(OrderOpenInputDTO orderOpenDto);

		[OperationId("F4EC01B7-6C7D-4AE2-806E-52CCAD9B0212")]
		[WebInvoke(UriTemplate = "/trade/modify-position", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		PositionOutputDTO Modify(OrderModifyInputDTO orderModifyDto);

		[WebInvoke(UriTemplate = "/trade/modify-pending-order", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		[OperationId("7E4F5592-37C2-44E9-BE95-8C331042CEFA")]
		PositionOutputDTO ModifyPendingOrder(OrderPendingModifyInputDTO orderModifyPendingDto);

		[WebInvoke(UriTemplate = "/trade/close-position", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationId("CBFE7BC5-EED2-4A08-BF30-BA690D32CC13")]
		[OperationContract]
		PositionOutputDTO Close(OrderCloseInputDTO orderCloseDto);

		/// <summary>
		/// CancelExt and CloseExt take the same inputs as Cancel and Close but return
		/// PositionOutputInfoDTO instead of PositionOutputDTO.
		/// </summary>
		[WebInvoke(UriTemplate = "/order/cancel-ext", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		[OperationId("E33056F3-BAB2-48D0-A9E1-0116447BC0A3")]
		PositionOutputInfoDTO CancelExt(OrderPendingCancelDTO cancelDto);

		[WebInvoke(UriTemplate = "/trade/close-position-ext", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationId("6383E287-3511-43D8-8D59-5FD494A0A360")]
		[OperationContract]
		PositionOutputInfoDTO CloseExt(OrderCloseInputDTO orderCloseDto);

		[WebInvoke(UriTemplate = "/order/cancel", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationId("2FDE2919-A901-46D9-8923-5DEF040D5D5D")]
		[OperationContract]
		PositionOutputDTO Cancel(OrderPendingCancelDTO cancelDto);

		/// <summary>
		/// Uses POST rather than GET so that the PositionOpenInfoInputDTO can be sent as the
		/// request body.
		/// </summary>
		[WebInvoke(UriTemplate = "/order/get-open-positions", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		ResponsePositionsOpenOutputDTO GetOpenPositions(PositionOpenInfoInputDTO getOpenPositionsDto);

		/// <summary>
		/// startIndex is bound as a string from the {startIndex} URI segment while the DTO is the
		/// body; IsOneWay = false only restates the default.
		/// </summary>
		[WebInvoke(UriTemplate = "/order/get-closed-positions/{startIndex}", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract(IsOneWay = false)]
		ResponsePositionsCloseOutputDTO GetClosedPositions(PositionCloseInfoInputDTO getClosedPositionsDto, string startIndex);

		/// <summary>
		/// The nullable Guid alone forms the request body, so a caller can send null as the
		/// instrument id.
		/// </summary>
		[OperationContract]
		[WebInvoke(UriTemplate = "/order/get-trade-conditions", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		TradeConditionOutputDTO GetTradeConditions(Guid? instrumentId);

		/// <summary>
		/// A GET with no parameters; the IEnumerable result is serialized as a JSON array.
		/// </summary>
		[WebInvoke(UriTemplate = "/account/get-multi-comissions", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		IEnumerable<InstrumentComissionOutputDTO> GetMultiComissions();

		[OperationContract]
		[WebInvoke(UriTemplate = "/account/get-min-ipamm-stoplosses", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
		IEnumerable<IPammMinStopLossOutputDTO> GetMinIPammStopLosses();

		/// <summary>
		/// Replies with a bare decimal rather than a DTO, and the instrument Guid is the request
		/// body.
		/// </summary>
		[WebInvoke(UriTemplate = "/account/get-comission-for-instrument", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		decimal GetComissionForInstrument(Guid instrumentId);

		[WebInvoke(UriTemplate = "/order/get-instruments", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		List<InstrumentOutputDTO> GetInstruments(InstrumentInputDTO dto);

		[OperationContract]
		[WebInvoke(UriTemplate = "/account/get-all-accounts-for-current-user", Method = "GET", ResponseFormat = WebMessageFormat.Json)]
		List<AccountInfoShortOutputDTO> GetAllAccountsForCurrentUser();

		[OperationContract]
		[WebInvoke(UriTemplate = "/account/login-into-account", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationId("A43C819B-8E27-4608-9CFF-FC3A28B5E5FD")]
		AccountInfoOutputDTO LoginIntoAccount(Guid accountId);

		/// <summary>
		/// Takes one ClosePositionsInputDTO and returns a list of ClosePositionsOutputDTO, where
		/// Close returns a single result.
		/// </summary>
		[OperationId("CCB2969F-4191-4B94-B3BE-ED8D1FE93BD4")]
		[OperationContract]
		[WebInvoke(UriTemplate = "/order/close-positions", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		List<ClosePositionsOutputDTO> ClosePositions(ClosePositionsInputDTO dto);

		/// <summary>
		/// Returns void but is not one-way, so the client still waits for the empty reply.
		/// </summary>
		[WebInvoke(UriTemplate = "/account/cancel-operation", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		[OperationId("00995A31-30F5-4ABC-95E0-AA82800F8329")]
		void CancelOperation(Guid transactionId);

		/// <summary>
		/// Unlike every other path here, this one sits at the root rather than under /trade, /order
		/// or /account, and it ends with a slash.
		/// </summary>
		[WebInvoke(UriTemplate = "/get-sl-history/", Method = "POST", ResponseFormat = WebMessageFormat.Json)]
		[OperationContract]
		List<SlHistoryResponseDTO> GetSlHistory(SlHistoryRequestDTO slHistoryRequest);
	}
}
