/*
 * Disposable quotes-proxy contract. Callers pass in a session Guid and a set of instrument Guids.
 * All results come back through events: quote batches, state changes, error statuses, alerts,
 * exceptions and ping delay in milliseconds.
 */
using System;
using System.Collections.Generic;
using Proxy.Api.Ouotes.DTO;
using Proxy.Api.Ouotes.Enum;
using GarsaVik.DTO;

namespace Proxy.Api.Ouotes
{
  public delegate void OnDelayPingEventHandler(long ms);
  public delegate void OnErrorEventHandler(Exception exception);
  public delegate void OnNewQuotesEventHandler(IList<Quote> quotes);
  public delegate void OnStateChangedEventHandler(State @new);
  public delegate void OnNewErrorStatusEventHandler(ErrorStatus errorStatus);
  public delegate void OnNewAlertEventHandler(NotificationBaseDTO errorStatus);

  public interface IOuotesProxyOperations : IDisposable
  {
    void Init(Guid sessionId);
    /// <summary>
    /// Instruments are picked by Guid, not by InstrumentIdentificators values.
    /// </summary>
    void ChoiceInstruments(Guid[] instruments);
    void UnsubscribeAllInstruments();

    event OnErrorEventHandler Error;
    event OnNewQuotesEventHandler NewQuotes;
    event OnStateChangedEventHandler StateChanged;
    event OnNewErrorStatusEventHandler NewErrorStatus;
    event OnNewAlertEventHandler NewAlert;
    event OnDelayPingEventHandler DelayPing;
  }
}
