using System;
using System.Collections.Generic;
using System.Threading;
using Client.ProgramSettings;
using Model;

namespace Tests.Infrastructure
{
    /// <summary>Settings with every server address pointed at the test's loopback host, and the home
    /// folder a test may give.</summary>
    internal sealed class LoopbackSettings : IProgramSettings
    {
        public LoopbackSettings(string rest, string quotes = "127.0.0.1:1")
        {
            LoginServiceAddressPort = BarsServiceAddressPort = TradeServiceAddressPort = ErrorLogServerAddressPort = rest;
            QuotesServiceAddressPort = quotes;
        }

        public string HomeFolderName { get; set; }
        public string DatabaseFileName => null;
        public string LoginServiceAddressPort { get; }
        public string BarsServiceAddressPort { get; }
        public string TradeServiceAddressPort { get; }
        public string QuotesServiceAddressPort { get; }
        public string ErrorLogServerAddressPort { get; }
        public ushort? PingIntervalSec => 60;
        public string ProgramDirectoryName => "GarsaVik";
        public bool DebugMode => false;
        public string FileNameState => null;
        public string RootFolderName => null;
        public bool SkipUseTransitIfPossible => false;
        public bool CheckUpdates => false;
        public string UpdateUrl => null;
        public bool SingleWindowMode => false;
        public bool IsEditMode => false;
        public string BrokerType() => null;
        public string FreeDatabase() => null;
        public string ConfigFileName => null;
    }

    /// <summary>The bus: keeps what is published, with its channel.</summary>
    internal sealed class Bus : IEventManager
    {
        public readonly List<Tuple<Guid, object>> Published = new List<Tuple<Guid, object>>();

        public void Subscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage { }
        public void Subscribe<TMessage>(Guid channelId, Action<TMessage> handler) where TMessage : ITimedMessage { }
        public void Unsubscribe<TMessage>(Action<TMessage> handler) where TMessage : ITimedMessage { }
        public void Publish<TMessage>(TMessage message) where TMessage : ITimedMessage => Publish(Guid.Empty, message);

        public void Publish<TMessage>(Guid channelId, TMessage message) where TMessage : ITimedMessage
        {
            lock (Published) Published.Add(Tuple.Create(channelId, (object)message));
        }
    }

    internal sealed class NoRepositories : ConditionAttributeFunctionType
    {
        public TProvider ShowResource<TProvider, TInstrument>() where TProvider : class, PageResolverFunctionType<TInstrument> where TInstrument : class, IAggregateRoot => null;
    }

    /// <summary>Runs posted work at once, on the posting thread.</summary>
    internal sealed class InlineContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) => d(state);
    }
}
