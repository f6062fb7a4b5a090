/*
 * Declares the WCF service contract through which a client reads positions, orders, closed
 * positions, account state and trade conditions, and through which it places, changes or cancels
 * market and pending orders. Each operation lists the typed faults it may return, so a client
 * bound to this contract can catch FaultException<T> for those detail types. Every operation that
 * returns PositionWithServerInfo also takes optional sessionAdvisor and secureString arguments.
 * The contract itself declares no shared state and no required order of calls.
 */
namespace GarsaVik.Common.Contracts.Client.Trade 
{ 
    using System; 
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using Utils; 
    using Configuration;
    using Errors;
    using Errors.DTO;
    using Global; 
    using Interfaces; 
    using DTO;
    using DTO.Accounts;

    /// <summary>
    /// The Namespace value becomes the XML namespace of the messages and metadata. Changing it, or
    /// renaming an operation or a parameter, changes names on the wire and breaks clients built
    /// against the current contract.
    /// </summary>
    [ServiceContract(Namespace = "GarsaVik.Common.Contracts.Client.Trade")]
    public interface ITradeService
    {
        /// <summary>
        /// Fetches one position by ID. EntityNotFound&lt;Guid&gt; is declared, so a client can tell
        /// an unknown ID apart from other failures by the fault's detail type. Unlike the write
        /// operations, no TradingErrorCode fault is declared here.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(Errors.DTO.ExceptionWithDetailDTO<Errors.CommonErrorCode>))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        PositionDTO GetPosition(Guid positionID);

        /// <summary>
        /// Takes no arguments, so any scoping of the returned array is decided by the service
        /// implementation, not by the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(Errors.DTO.ExceptionWithDetailDTO<Errors.CommonErrorCode>))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        PositionDTO[] GetActivePositions();

        /// <summary>
        /// All five filters are required value types, so none can be left out. The contract does
        /// not say whether the startAt–finishAt range includes its ends, so check the
        /// implementation before relying on it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        OrderDTO[] GetOrders(OrderType orderType, OrderState orderState, Guid instrumentID, DateTime startAt, DateTime finishAt);

        /// <summary>
        /// C# default values on the optional parameters are compiled into the calling code. They
        /// are not part of the wire contract, so a proxy generated from metadata may require every
        /// argument. Here lots comes before price, while SendPendingOrder takes price before lots.
        /// Both are decimal, so arguments swapped by position still compile.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ValidationErrorDTO[]>))]
        PositionWithServerInfo SendOrder(Guid instrumentID, decimal lots, decimal price, int deviation, string comment,
            decimal? stopLoss = null,
            decimal? takeProfit = null,
            int? magicNumber = null,
            Guid? sessionAdvisor = null,
            string secureString = null);

        /// <summary>
        /// Identifies the pending order by positionID. Here comment is optional and comes last,
        /// while every other write operation requires it.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ValidationErrorDTO[]>))]
        PositionWithServerInfo CancelPendingOrder(Guid positionID, Guid? sessionAdvisor = null, string secureString = null, string comment = null);

        /// <summary>
        /// A caller that omits idForNewOrder sends default(Guid). Because
        /// OptimisticConcurrencyError is declared, a concurrent change to the same position can
        /// come back as that typed fault, not as a generic error.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ValidationErrorDTO[]>))]
        PositionWithServerInfo UpdatePosition(
             Guid positionID,
             decimal lots,
             decimal price,
             int deviation, 
             string comment,
             Guid? sessionAdvisor = null,
             string secureString = null,
             Guid idForNewOrder = default(Guid));

        /// <summary>
        /// stopLoss and takeProfit both default to null and are sent as null. Whether null means
        /// "keep" or "remove" is decided by the implementation, not by this contract.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ValidationErrorDTO[]>))]
        PositionWithServerInfo UpdateCloseCondition(
              Guid positionID,
              string comment,
              decimal? stopLoss = null,
              decimal? takeProfit = null,
              Guid? sessionAdvisor = null,
              string secureString = null);

        /// <summary>
        /// Unlike SendOrder, this operation takes an explicit Direction. expiresAt, stopLoss and
        /// takeProfit are nullable but have no defaults, so every caller must pass them, even if
        /// only as null. The order of the FaultContract attributes has no effect on behaviour.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ValidationErrorDTO[]>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        PositionWithServerInfo SendPendingOrder(Guid instrumentID, 
            decimal price, 
            decimal lots,
            Direction direction, 
            int deviation, 
            DateTime? expiresAt,
            string comment, 
            decimal? stopLoss,
            decimal? takeProfit,
            int? magicNumber = null, 
            Guid? sessionAdvisor = null,
            string secureString = null);

        /// <summary>
        /// Has no lots or direction parameter, so only price, expiry, comment and close levels can
        /// be changed through this operation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ValidationErrorDTO[]>))]
        PositionWithServerInfo UpdatePendingOrderConditions(Guid positionID, 
            decimal price, 
            DateTime? expiresAt,
            string comment, 
            decimal? stopLoss,
            decimal? takeProfit,
            Guid? sessionAdvisor = null,
            string secureString = null);

        /// <summary>
        /// A caller that omits positionFilter gets PositionFilter.OnlyActive. A caller that omits
        /// versionModifyPositions sends null. No validation fault is declared, unlike the
        /// order-placing operations.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        TradeAccountInfoDTO GetCurrentAccountInfo(RowVersion versionModifyPositions = null,
            PositionFilter positionFilter = PositionFilter.OnlyActive);

        /// <summary>
        /// The returned sequence is fully enumerated when the reply is serialized, so any deferred
        /// work in the implementation runs before the message leaves the service.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        IEnumerable<ClosedPositionDTO> GetClosedPositions(DateTime fromDate, DateTime toDate,
            RowVersion version = null);

        /// <summary>
        /// All four arguments must be passed, because the nullable stopLoss and takeProfit have no
        /// defaults. The declared faults are the same as those of the write operations, including
        /// validation errors.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionDTO))]
        [FaultContract(typeof(ExceptionWithDetailDTO<TradingErrorCode>))]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Global.SecurityError))]
        [FaultContract(typeof(Global.AccessError))]
        [FaultContract(typeof(ArgumentOutOfRangeError))]
        [FaultContract(typeof(EntityNotFound<Guid>))]
        [FaultContract(typeof(UpdateError))]
        [FaultContract(typeof(OptimisticConcurrencyError))]
        [FaultContract(typeof(ExceptionWithDetailDTO<ValidationErrorDTO[]>))]
        OrderTotalDTO CalculateOrderTotals(Guid instrumentID, decimal amount, decimal? stopLoss, decimal? takeProfit);

        /// <summary>
        /// Declares only three fault types. A typed fault of any other kind reaches the client
        /// without usable typed detail, so the client can handle it only as a general
        /// FaultException. The timestamp array is required and has no default.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ExceptionWithDetailDTO<CommonErrorCode>))]
        [FaultContract(typeof(Common.Contracts.Client.Global.AccessError))]
        [FaultContract(typeof(Common.Contracts.Client.Global.SecurityError))]
        TradeConditionDTO[] GetCurrentTradeConditions(byte[] timestamp);
    }
}
