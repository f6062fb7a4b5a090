/*
 * Implements ITradeService as a client that forwards every call to a remote service. Each method
 * finds the ITradeService member with its own name by reflection, reads that member's
 * WebInvokeAttribute, and passes the attribute, the stored address and the call's arguments to
 * ProxyWrapperCreator.Execute, returning whatever Execute returns. Only LoginIntoAccount keeps
 * state between calls: a counter that lengthens a sleep before each login attempt and resets when
 * a login returns a result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.ServiceModel.Web;
using System.Threading;
using GarsaVik.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Input;
using GarsaVik.PP.Infrastructure.External.Contracts.DTO.Output;
using Proxy.Api.Factory;

namespace Proxy.Api.Implementation
{
    /// <summary>
    /// Apart from the login counter, every field is set once and then only read, so one instance
    /// serves all calls to the same address.
    /// </summary>
    public class TradeClient : ITradeService
    {
        private readonly ProxyWrapperCreator _proxyWrapperCreator;
        private readonly string _address;
        /// <summary>
        /// Methods are looked up by name on this interface, not on TradeClient, so each method here
        /// must keep the exact name of its interface counterpart. Type.GetMethod(string) returns
        /// null for a name that is not found, and it throws AmbiguousMatchException if the
        /// interface overloads that name.
        /// </summary>
        private readonly Type _myInterface = typeof(ITradeService);
        /// <summary>
        /// Starts at 1 so the first login waits one second rather than zero.
        /// </summary>
        private int _loginErrorCounter = 1;

        private int LoginErrorCounter
        {
            get { return _loginErrorCounter; }
            // Values above 10 are dropped, so the counter stays within 1..10 and the login delay
            // never exceeds ten seconds. For example, at 10 the increment to 11 is ignored and the
            // counter stays at 10.
            set
            {
                if (value > 10)
                    return;

                _loginErrorCounter = value;
            }
        }

        public TradeClient(ProxyWrapperCreator proxyWrapperCreator, string address)
        {
            _proxyWrapperCreator = proxyWrapperCreator;
            _address = address;
        }

        public PositionOutputDTO Open(OrderOpenInputDTO orderOpenDto)
        {
            // GetCurrentMethod().Name yields "Open", which selects ITradeService.Open and its
            // WebInvokeAttribute; the same pattern repeats in every method below.
            return _proxyWrapperCreator.Execute<PositionOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderOpenDto);
        }

        public PositionOutputDTO Modify(OrderModifyInputDTO orderModifyDto)
        {
            return _proxyWrapperCreator.Execute<PositionOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderModifyDto);
        }

        public PositionOutputDTO ModifyPendingOrder(OrderPendingModifyInputDTO orderModifyPendingDto)
        {
            return _proxyWrapperCreator.Execute<PositionOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderModifyPendingDto);
        }

        public PositionOutputDTO Close(OrderCloseInputDTO orderCloseDto)
        {
            return _proxyWrapperCreator.Execute<PositionOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderCloseDto);
        }

        public PositionOutputInfoDTO CancelExt(OrderPendingCancelDTO cancelDto)
        {
            // Same input DTO type as Cancel, but the result is deserialized as
            // PositionOutputInfoDTO rather than PositionOutputDTO.
            return _proxyWrapperCreator.Execute<PositionOutputInfoDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, cancelDto);
        }

        public PositionOutputInfoDTO CloseExt(OrderCloseInputDTO orderCloseDto)
        {
            return _proxyWrapperCreator.Execute<PositionOutputInfoDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, orderCloseDto);
        }

        public PositionOutputDTO Cancel(OrderPendingCancelDTO cancelDto)
        {
            return _proxyWrapperCreator.Execute<PositionOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, cancelDto);
        }

        public ResponsePositionsOpenOutputDTO GetOpenPositions(PositionOpenInfoInputDTO getOpenPositionsDto)
        {
            return _proxyWrapperCreator.Execute<ResponsePositionsOpenOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, getOpenPositionsDto);
        }

        public ResponsePositionsCloseOutputDTO GetClosedPositions(PositionCloseInfoInputDTO getClosedPositionsDto, string startIndex)
        {
            // The DTO and startIndex are passed on to Execute as two separate arguments.
            return _proxyWrapperCreator.Execute<ResponsePositionsCloseOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, getClosedPositionsDto, startIndex);
        }

        public TradeConditionOutputDTO GetTradeConditions(Guid? instrumentId)
        {
            return _proxyWrapperCreator.Execute<TradeConditionOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, instrumentId);
        }

        public IEnumerable<InstrumentComissionOutputDTO> GetMultiComissions()
        {
            // The interface method takes no parameters, so null is passed as the argument; the
            // same holds for the other parameterless calls.
            return _proxyWrapperCreator.Execute<IEnumerable<InstrumentComissionOutputDTO>>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, null);
        }

        public IEnumerable<IPammMinStopLossOutputDTO> GetMinIPammStopLosses()
        {
            return _proxyWrapperCreator.Execute<IEnumerable<IPammMinStopLossOutputDTO>>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, null);
        }

        public decimal GetComissionForInstrument(Guid instrumentId)
        {
            // The value type decimal is requested from Execute directly, so the result cannot be
            // null here.
            return _proxyWrapperCreator.Execute<decimal>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, instrumentId);
        }

        public List<InstrumentOutputDTO> GetInstruments(InstrumentInputDTO dto)
        {
            return _proxyWrapperCreator.Execute<List<InstrumentOutputDTO>>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, dto);
        }

        public List<AccountInfoShortOutputDTO> GetAllAccountsForCurrentUser()
        {
            return _proxyWrapperCreator.Execute<List<AccountInfoShortOutputDTO>>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, null);
        }

        public AccountInfoOutputDTO LoginIntoAccount(Guid accountNumber)
        {
            // Waits before calling: 1 s on the first attempt, then 2 s, 3 s and so on, up to 10 s,
            // while consecutive attempts return null.
            Thread.Sleep(1000*LoginErrorCounter);
            // Incremented before the call, so an exception from Execute skips the reset below and
            // the next attempt waits longer.
            LoginErrorCounter++;
            var result = _proxyWrapperCreator.Execute<AccountInfoOutputDTO>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(),
                _address, accountNumber);
            // Only a non-null result counts as a success and resets the delay to one second.
            if (result != null)
                LoginErrorCounter = 1;
            return result;
        }

        public List<ClosePositionsOutputDTO> ClosePositions(ClosePositionsInputDTO dto)
        {
            return _proxyWrapperCreator.Execute<List<ClosePositionsOutputDTO>>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, dto);
        }

        public void CancelOperation(Guid transactionId)
        {
            // Uses the Execute overload without a type argument, because this operation returns
            // nothing.
            _proxyWrapperCreator.Execute(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, transactionId);
        }

        public List<SlHistoryResponseDTO> GetSlHistory(SlHistoryRequestDTO slHistoryRequest)
        {
            return _proxyWrapperCreator.Execute<List<SlHistoryResponseDTO>>(_myInterface.GetMethod(MethodInfo.GetCurrentMethod().Name).GetCustomAttribute<WebInvokeAttribute>(), _address, slHistoryRequest);
        }
    }
}
