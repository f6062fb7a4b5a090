using System;
using GarsaVik.Model.Client.Development.ProgramManagement;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Programming;

namespace Model.Client
{
    /// <summary>
    /// The trade account a program works on: the one the trade processor is logged in to.
    /// </summary>
    internal sealed class ProgramAccount : IAccount
    {
        private readonly IClientTradeProcessor tradeProcessor;

        public ProgramAccount(IClientTradeProcessor tradeProcessor)
        {
            this.tradeProcessor = tradeProcessor;
        }

        public string Number => tradeProcessor.Current?.Number;
    }

    /// <summary>
    /// The instruments processor's instruments, by id; null for an instrument it does not know.
    /// </summary>
    internal sealed class ProgramInstruments : IInstrumentCollection
    {
        private readonly IInstrumentsProcessor instrumentsProcessor;

        public ProgramInstruments(IInstrumentsProcessor instrumentsProcessor)
        {
            this.instrumentsProcessor = instrumentsProcessor;
        }

        public IInstrument this[Guid instrumentId]
        {
            get
            {
                var instrument = instrumentsProcessor.Instruments[instrumentId];
                return instrument == null ? null : new ProgramInstrument(instrument.Id, instrument.Point);
            }
        }
    }

    /// <summary>
    /// An instrument as a program reads it; two are equal while their id and point are.
    /// </summary>
    internal sealed class ProgramInstrument : IInstrument
    {
        public ProgramInstrument(Guid id, double point)
        {
            Id = id;
            Point = point;
        }

        public Guid Id { get; }

        public double Point { get; }

        public override bool Equals(object obj)
        {
            var other = obj as ProgramInstrument;
            return other != null && other.Id == Id && other.Point == Point;
        }

        public override int GetHashCode() => Id.GetHashCode();
    }

    /// <summary>
    /// The server's time, from the source given, and the computer's.
    /// </summary>
    internal sealed class ProgramClock : ITimeProvider
    {
        private readonly Func<DateTime> serverTime;

        public ProgramClock(Func<DateTime> serverTime)
        {
            this.serverTime = serverTime;
        }

        public DateTime GetClientTime() => DateTime.Now;

        public DateTime GetServerTime() => serverTime();
    }

    /// <summary>
    /// A program's messages as entries of the system log.
    /// </summary>
    internal sealed class ProgramLog : ILogProvider
    {
        private readonly ISystemLog systemLog;

        public ProgramLog(ISystemLog systemLog)
        {
            this.systemLog = systemLog;
        }

        public void SendLog(string message)
        {
            systemLog.WriteEvent(LogEvent.UserAction, message);
        }
    }

    /// <summary>
    /// The login state: connected while the trade processor is logged in to an account; it changes
    /// when an account is logged in to and when its connection is lost.
    /// </summary>
    internal sealed class ProgramConnection : IConnectionProvider, IDisposable
    {
        private readonly IEventManager eventManager;
        private readonly IClientTradeProcessor tradeProcessor;

        public ProgramConnection(IEventManager eventManager, IClientTradeProcessor tradeProcessor)
        {
            this.eventManager = eventManager;
            this.tradeProcessor = tradeProcessor;
            eventManager.Subscribe<AccountLoggedInEvent>(OnLoggedIn);
            eventManager.Subscribe<AccountLoggedOutEvent>(OnConnectionLost);
        }

        public bool IsConnected => tradeProcessor.HasCurrentAccount;

        public event EventHandler ConnectionChanged;

        public void Dispose()
        {
            eventManager.Unsubscribe<AccountLoggedInEvent>(OnLoggedIn);
            eventManager.Unsubscribe<AccountLoggedOutEvent>(OnConnectionLost);
        }

        private void OnLoggedIn(AccountLoggedInEvent message) => ConnectionChanged?.Invoke(this, EventArgs.Empty);

        private void OnConnectionLost(AccountLoggedOutEvent message) => ConnectionChanged?.Invoke(this, EventArgs.Empty);
    }
}
