using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using GarsaVik.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

namespace GarsaVik.PP.Infrastructure.External.Contracts
{
    /// <summary>
    /// Tags an operation with a fixed GUID string. It may appear only on methods, at most once per
    /// method, and is not inherited. Here it is placed on the state-changing calls and
    /// LoginIntoAccount; the read-only calls have none.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false, AllowMultiple = false)]
    public sealed class OperationIdAttribute : Attribute
    {
        /// <summary>
        /// Kept exactly as passed; the constructor never parses it as a Guid.
        /// </summary>
        public readonly string Id;
        public OperationIdAttribute(string id) { Id = id; }
    }

    /// <summary>
    /// Every operation responds in JSON. Under the default bare body style a POST takes at most one
    /// body parameter, and any other parameter must be bound from the UriTemplate. Path variables
    /// bind only to string, which is why startIndex is a string.
    /// </summary>
    [ServiceContract]
    public interface ITradeService
    {
        #region Интерфейс для работы с ордерами клиентов. Вызывается из ПП через сервис

        /// <summary>
        /// Метод 1.1 Открывает ордерную группу с операцией BUYMARKET(типом ордера Buy - покупка по рыночной цене
        /// не нуждается в цене исполнения)
        /// </summary>
        /// <param name="orderOpenDto"></param>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/trade/open-position")]
        [OperationId("381A5C1C-9775-410D-BB4E-DF96F54ECABD")]
        PositionOutputDTO Open(OrderOpenInputDTO orderOpenDto);

        /// <summary>
        /// Метод 1.2 Модификация открытой позиции. Изменяются Stoploss и Takeprofit
        /// </summary>
        /// <param name="orderModifyDto"></param>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/trade/modify-position")]
        [OperationId("F4EC01B7-6C7D-4AE2-806E-52CCAD9B0212")]
        PositionOutputDTO Modify(OrderModifyInputDTO orderModifyDto);

        /// <summary>
        /// Same result type as Modify, but it takes a pending-order input and has its own route and
        /// OperationId.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/trade/modify-pending-order")]
        [OperationId("7E4F5592-37C2-44E9-BE95-8C331042CEFA")]
        PositionOutputDTO ModifyPendingOrder(OrderPendingModifyInputDTO orderModifyPendingDto);


        /// <summary>
        /// Метод 1.3 Закрывает ордерную группу операцией SELLMARKET - sellmarket,
        /// цена закрытия позиции устанавливается текущей рыночной ценой.
        /// </summary>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/trade/close-position")]
        [OperationId("CBFE7BC5-EED2-4A08-BF30-BA690D32CC13")]
        PositionOutputDTO Close(OrderCloseInputDTO orderCloseDto);

        /// <summary>
        /// Takes the same input as Cancel but returns PositionOutputInfoDTO instead of
        /// PositionOutputDTO.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/order/cancel-ext")]
        [OperationId("E33056F3-BAB2-48D0-A9E1-0116447BC0A3")]
        PositionOutputInfoDTO CancelExt(OrderPendingCancelDTO cancelDto);

        /// <summary>
        /// Takes the same input as Close but returns PositionOutputInfoDTO; the route differs only
        /// by the -ext suffix.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/trade/close-position-ext")]
        [OperationId("6383E287-3511-43D8-8D59-5FD494A0A360")]
        PositionOutputInfoDTO CloseExt(OrderCloseInputDTO orderCloseDto);
        

        /// <summary>
        /// Lives under /order/, not /trade/, like CancelExt.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/order/cancel")]
        [OperationId("2FDE2919-A901-46D9-8923-5DEF040D5D5D")]
        PositionOutputDTO Cancel(OrderPendingCancelDTO cancelDto);

        /// <summary>
        /// Метод 1.7 Возвращает все ордерные группы, к которым принадлежат открытые ордера на установленные операции STOPMARKET, TAKEPROFIT.
        /// Открытый ордер на операции STOPMARKET или TAKEPROFIT это по факту открытая Ордерная группа.
        /// </summary>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/order/get-open-positions")]
        ResponsePositionsOpenOutputDTO GetOpenPositions(PositionOpenInfoInputDTO getOpenPositionsDto);

        /// <summary>
        /// Метод 1.8 Возвращает все закрытые ордерные группы, которые есть в истории по "открытым" ордерным группам. 
        /// Параметр startIndex используется для указания ссылки на начало следующей страницы. Для первой страницы он = -1.
        /// Постранично загружается до 100 записей. То есть 1ая страница: 0-99 записей, 2-ая страница: 100-199... 
        /// </summary>
        /// <param name="startIndex"></param>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/order/get-closed-positions/{startIndex}")]
        ResponsePositionsCloseOutputDTO GetClosedPositions(PositionCloseInfoInputDTO getClosedPositionsDto, string startIndex);

        /// <summary>
        /// instrumentId comes from the POST body and may be null.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/order/get-trade-conditions")]
        TradeConditionOutputDTO GetTradeConditions(Guid? instrumentId);

        /// <summary>
        /// A GET with no parameters, so the result depends only on the caller's context.
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/account/get-multi-comissions")]
        IEnumerable<InstrumentComissionOutputDTO> GetMultiComissions();

        /// <summary>
        /// Метод возвращает учитывая спред, минимальные значения для СТОПАЮТ
        /// </summary>
        [OperationContract, WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/account/get-min-ipamm-stoplosses")]
        IEnumerable<IPammMinStopLossOutputDTO> GetMinIPammStopLosses();

        /// <summary>
        /// The result is a bare decimal, written as a JSON number rather than wrapped in an object.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/account/get-comission-for-instrument")]
        /// <summary>
        /// Метод возвращает комиссию для инструмента
        /// </summary>
        decimal GetComissionForInstrument(Guid instrumentId);


        /// <summary>
        /// Метод 1.9 Этот метод будет возвращать список пар (инструментов). 
        /// Если в С# режиме через Общество будет связь установлена, то этот метод будет возвращать названия пар, которые есть в С#.
        /// Этот метод имеет входной параметр, он будет служить offset`ом, чтобы грузить порциями, сейчас он всегда = 0.
        /// </summary>
        /// <param name="dto"></param>
        /// <returns></returns>
        [OperationContract]
        [WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/order/get-instruments")]
        List<InstrumentOutputDTO> GetInstruments(InstrumentInputDTO dto);

        /// <summary>
        /// Takes no account or user argument, so the user is resolved from the call context.
        /// </summary>
        [OperationContract]
        [WebInvoke(Method = "GET", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/account/get-all-accounts-for-current-user")]
        List<AccountInfoShortOutputDTO> GetAllAccountsForCurrentUser();

        /// <summary>
        /// Метод 1.10 Этот метод вызывается,когда клиент выбирает счет, для торговли, чтобы после этого работали остальные методы, связанные с работой с ордерами, на том счету, баланс которого отражен в отдаваемом объекте.
        /// </summary>
        /// <returns></returns>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/account/login-into-account")]
        [OperationId("A43C819B-8E27-4608-9CFF-FC3A28B5E5FD")]
        AccountInfoOutputDTO LoginIntoAccount(Guid accountId);

        #endregion
 
        #region Операции, вызываемые из С#

        /// <summary>
        /// Carries an OperationId and returns a list rather than a single position result.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/order/close-positions")]
        [OperationId("CCB2969F-4191-4B94-B3BE-ED8D1FE93BD4")]
        List<ClosePositionsOutputDTO> ClosePositions(ClosePositionsInputDTO dto);

        /// <summary>
        /// Returns no value, so a successful call produces an empty response body.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/account/cancel-operation")]
        [OperationId("00995A31-30F5-4ABC-95E0-AA82800F8329")]
        void CancelOperation(Guid transactionId);

        #endregion

        /// <summary>
        /// Sits outside both regions and has no OperationId.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", ResponseFormat = WebMessageFormat.Json, UriTemplate = "/get-sl-history/")]
        List<SlHistoryResponseDTO> GetSlHistory(SlHistoryRequestDTO slHistoryRequest);
    }
}
