/*
 * Implements the trade service as a client that forwards each call to
 * ProxyWrapperCreator.ConnectBookmark, passing the WebInvoke attribute read by reflection from the
 * same-named interface method, the stored address, the call's single argument (or null) and a
 * trailing string. The return type comes from the generic argument. LoginIntoAccount is the only
 * method that uses instance state: a failure counter kept across calls sets how long it sleeps
 * before connecting.
 */
namespace Proxy.Api.Implementation
{
	using System;
	using System.Collections.Generic;
	using System.Reflection;
	using System.ServiceModel.Web;

	using GarsaVik.DTO;
	using GarsaVik.PP.Infrastructure.External.Contracts;
	using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
	using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;

	using Proxy.Api.Factory;
    using System.Threading;

	public class TradeClient : ITradeService
	{
        private readonly ProxyWrapperCreator _proxyWrapperCreator;
        private readonly string _address;
	    /// <summary>
	    /// Each method looks itself up here by its own name, so every method must keep the exact
	    /// name of its interface method, and an interface overload sharing that name would make
	    /// GetMethod throw AmbiguousMatchException.
	    /// </summary>
	    private readonly Type _interfaceType = typeof(ITradeService);
        /// <summary>
        /// Starts at 1 because it is used directly as the number of seconds LoginIntoAccount waits.
        /// </summary>
        private int _failureCount = 1;
        /// <summary>
        /// The setter drops values above 10 instead of storing them, so the count and the login
        /// delay stop at 10 (10 seconds); for example, at 10 the increment tries 11, which is
        /// ignored.
        /// </summary>
        private int FailureCount
	    {
	        get { return _failureCount; }
            set
            {
                if (value > 10)
                {
                    return;
                }
                _failureCount = value;
            }
	    }
        /// <summary>
        /// Both values are stored as given and reused by every call; neither is checked for null.
        /// </summary>
        public TradeClient(ProxyWrapperCreator proxyWrapperCreator, string address)
		{
            _proxyWrapperCreator = proxyWrapperCreator;
			_address = address;
		}

		public PositionOutputDTO Open(OrderOpenInputDTO orderOpenDto)
		{
			// If the interface method has no WebInvokeAttribute, GetCustomAttribute returns null
			// and that null is what gets passed on.
			return _proxyWrapperCreator.ConnectBookmark<PositionOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderOpenDto, string.Empty);
		}

		public PositionOutputDTO Modify(OrderModifyInputDTO orderModifyDto)
		{
            return _proxyWrapperCreator.ConnectBookmark<PositionOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderModifyDto, string.Empty);
		}

		public PositionOutputDTO ModifyPendingOrder(OrderPendingModifyInputDTO orderModifyPendingDto)
		{
            return _proxyWrapperCreator.ConnectBookmark<PositionOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderModifyPendingDto, string.Empty);
		}

		public PositionOutputDTO Close(OrderCloseInputDTO orderCloseDto)
		{
            return _proxyWrapperCreator.ConnectBookmark<PositionOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderCloseDto, string.Empty);
		}

        public PositionOutputInfoDTO CancelExt(OrderPendingCancelDTO cancelDto)
		{
            return _proxyWrapperCreator.ConnectBookmark<PositionOutputInfoDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, cancelDto, string.Empty);
		}
        public PositionOutputInfoDTO CloseExt(OrderCloseInputDTO orderCloseDto)
		{
            return _proxyWrapperCreator.ConnectBookmark<PositionOutputInfoDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderCloseDto, string.Empty);
		}
        public PositionOutputDTO Cancel(OrderPendingCancelDTO cancelDto)
        {
            return _proxyWrapperCreator.ConnectBookmark<PositionOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, cancelDto, string.Empty);
        }
		public ResponsePositionsOpenOutputDTO GetOpenPositions(PositionOpenInfoInputDTO getOpenPositionsDto)
		{
			return _proxyWrapperCreator.ConnectBookmark<ResponsePositionsOpenOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, getOpenPositionsDto, string.Empty);
		}

		public ResponsePositionsCloseOutputDTO GetClosedPositions(PositionCloseInfoInputDTO getClosedPositionsDto, string startIndex)
		{
			// The only call that passes a non-empty trailing string, forwarding startIndex as
			// given.
			return _proxyWrapperCreator.ConnectBookmark<ResponsePositionsCloseOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, getClosedPositionsDto, startIndex);
		}

		public TradeConditionOutputDTO GetTradeConditions(Guid? instrumentId)
		{
            return _proxyWrapperCreator.ConnectBookmark<TradeConditionOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, instrumentId, string.Empty);
		}

		public IEnumerable<IPammMinStopLossOutputDTO> GetMinIPammStopLosses()
		{
            // Calls without input pass null as the payload.
            return _proxyWrapperCreator.ConnectBookmark<IEnumerable<IPammMinStopLossOutputDTO>>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, null, string.Empty);
		}

		public decimal GetComissionForInstrument(Guid instrumentId)
		{
            // A value-type result, so the creator must produce a decimal rather than a reference.
            return _proxyWrapperCreator.ConnectBookmark<decimal>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, instrumentId, string.Empty);
		}

		public List<InstrumentOutputDTO> GetInstruments(InstrumentInputDTO dto)
		{
            return _proxyWrapperCreator.ConnectBookmark<List<InstrumentOutputDTO>>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, dto, string.Empty);
		}

		public List<AccountInfoShortOutputDTO> GetAllAccountsForCurrentUser()
		{
            return _proxyWrapperCreator.ConnectBookmark<List<AccountInfoShortOutputDTO>>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, null, string.Empty);
		}

		
		public AccountInfoOutputDTO LoginIntoAccount(Guid accountNumber)
		{
            // Waits 1000 ms times the count before every login: 1 s normally, 2 s after one null
            // result, 3 s after two.
            Thread.Sleep(1000 * FailureCount);
            // Raised before the request, so if ConnectBookmark throws, the higher count remains
            // and the next login waits longer.
            FailureCount++;
			var result = _proxyWrapperCreator.ConnectBookmark<AccountInfoOutputDTO>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, accountNumber, string.Empty);
            // Only a non-null result resets the delay to 1 second; a null result keeps the raised
            // count.
            if (result != null)FailureCount = 1;
		    return result;
		}

		public List<ClosePositionsOutputDTO> ClosePositions(ClosePositionsInputDTO dto)
		{
            return _proxyWrapperCreator.ConnectBookmark<List<ClosePositionsOutputDTO>>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, dto, string.Empty);
		}

		public void CancelOperation(Guid transactionId)
		{
			// Uses the overload without a type argument, since this operation returns nothing.
			_proxyWrapperCreator.ConnectBookmark(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, transactionId, string.Empty);
		}

		/// <summary>
		/// The request and response types are written with their full namespace because that
		/// namespace is not imported at the top.
		/// </summary>
		public List<GarsaVik.PP.Infrastructure.External.Contracts.DTO.SlHistoryResponseDTO> GetSlHistory(GarsaVik.PP.Infrastructure.External.Contracts.DTO.SlHistoryRequestDTO slHistoryRequest)
		{
			return _proxyWrapperCreator.ConnectBookmark<List<GarsaVik.PP.Infrastructure.External.Contracts.DTO.SlHistoryResponseDTO>>(_interfaceType.GetMethod(System.Reflection.MethodBase.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, slHistoryRequest, string.Empty);
		}
	}
}
