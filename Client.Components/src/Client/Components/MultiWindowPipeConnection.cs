/*
 * Connects two running instances of the client through named pipes and relays events between their
 * messengers, with one instance acting as server. The constructor picks the role from
 * ActionSite.FreeDatabase. OpenPipes then derives three pipe names from one base name and starts a
 * background task per pipe. ReceiveMessages reads PipeDTO messages and dispatches them through
 * ProcessPipeMessage. Local events registered through Messenger.ShowPane are written out by
 * SendToPipe, and tick arrays travel only from the client side to the server side over the service
 * pipe. Dispose sets the disposed flag that the read loop polls, detaches handlers and closes
 * every pipe.
 */
#region using

using System;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Threading.Tasks;
using GarsaVik.Client.Components.Tools;
using GarsaVik.DTO;
using GarsaVik.Model.Client.Login.Enums;
using Model;
using Model.Client;
using QuoteDTO = GarsaVik.Client.Components.Tools.QuoteDTO;

#endregion

namespace Client.Components {

    public sealed class MultiWindowPipeConnection : IDisposable {

        #region Server

        /// <summary>
        /// Chosen once in the constructor; it decides which pipes each side hosts, which handlers
        /// are registered and whether pings are sent.
        /// </summary>
        private readonly bool IsServer;

        private const string ClientToServerPipeName = "ICopy";
        private const string ServerToClientPipeName = "IQuotes";
        private const int PipeTimeout = 1000;

        /// <summary>
        /// Client streams connect to pipes hosted by the other instance; server streams are hosted
        /// here and wait for the other instance to connect.
        /// </summary>
        private NamedPipeClientStream clientToServerPipe, serverToClientPipe;
        private NamedPipeServerStream clientToClientPipe, clientFromClientPipe;

        #endregion

        #region Constructors

        /// <summary>
        /// Server-side handler: sends the event's data to the other instance, where
        /// ProcessPipeMessage publishes an AppCopyStateChangedEvent built from it.
        /// </summary>
        private void OnAppCopyLaunched(AppCopyStateChangedEvent appCopyEvent) {
            var pipeDTO = new PipeDTO(new AppCopyLaunchedDTO(appCopyEvent.messagePosition, appCopyEvent.optionsInstance, appCopyEvent.urlToken));
            SendToPipe(pipeDTO);
        }

        /// <summary>
        /// Posted through the synchronization context once the ping loop fails; it publishes a
        /// CopyCloseRequestedEvent.
        /// </summary>
        private void OnConnectionLost(object state) {
            Messenger.SearchStream<CopyCloseRequestedEvent>(new CopyCloseRequestedEvent());
        }

        /// <summary>
        /// A client needs the base name of the server's pipes; without one it disposes itself and
        /// opens nothing, and Messenger is still null at that point, so no handlers are removed. A
        /// server ignores the argument and takes the name from PaneList.FreeDatabase.
        /// </summary>
        public MultiWindowPipeConnection(IEventManager messenger, SynchronizationContext synchronizationContext, string pipeName = "") {
            IsServer = ActionSite.FreeDatabase(PaneTree.FreeDatabase());

            if (!IsServer && string.IsNullOrEmpty(pipeName)) {
                Dispose();

                return;
            }

            if (IsServer)
                pipeName = PaneList.FreeDatabase(PaneTree.FreeDatabase());

            this.messenger = messenger;
            this.synchronizationContext = synchronizationContext;

            OpenPipes(pipeName);
        }

        /// <summary>
        /// With base name P, the server hosts PICopy and connects to P and Pservice, while a client
        /// hosts P and Pservice and connects to PICopy, so each side reads what the other writes.
        /// </summary>
        private void OpenPipes(string pipeName) {
            var clientToServerStreamName = string.Concat(pipeName,
                IsServer ? "" : ClientToServerPipeName);
            var clientToClientStreamName = string.Concat(pipeName,
                IsServer ? ClientToServerPipeName : "");
            var clientFromClientStreamName = string.Concat(pipeName, "service");

            ConfigureClientToServerPipe(clientToServerStreamName);
            ConfigureClientToClientPipe(clientToClientStreamName);
            ConfigureClientFromClientPipe(clientFromClientStreamName);

            if (IsServer)
                SubscribeServer();
            else
                SubscribeClient();
        }

        /// <summary>
        /// The read task starts at once and keeps retrying the connection until the other side
        /// hosts the pipe or Dispose runs.
        /// </summary>
        private void ConfigureClientToServerPipe(string clientToServerStreamName) {
            clientToServerPipe = new NamedPipeClientStream(clientToServerStreamName);
            Task.Factory.StartNew(ReceiveMessages);
        }

        private void ConfigureClientToClientPipe(string clientToClientStreamName) {
            clientToClientPipe = new NamedPipeServerStream(clientToClientStreamName);
            Task.Factory.StartNew(WaitForClientConnection);
        }

        /// <summary>
        /// The service pipe carries only tick arrays: the server side connects and reads them, and
        /// the client side hosts the pipe and writes them.
        /// </summary>
        private void ConfigureClientFromClientPipe(string clientFromClientStreamName) {

            if (IsServer) {
                serverToClientPipe = new NamedPipeClientStream(clientFromClientStreamName);
                Task.Factory.StartNew(ReceiveQuotes);
            } else {
                clientFromClientPipe = new NamedPipeServerStream(clientFromClientStreamName);
                Task.Factory.StartNew(WaitForQuotesConnection);
            }

        }

        #region Private methods

        /// <summary>
        /// Blocks a pool thread until the other instance connects; on the server the same thread
        /// then stays in the ping loop.
        /// </summary>
        private void WaitForClientConnection() {
            clientToClientPipe.WaitForConnection();

            if (IsServer) {
                PingClients();
            }

        }

        /// <summary>
        /// Connect has no timeout, so this task waits until the client hosts the service pipe. Each
        /// read deserializes one object, and anything other than QuoteDTO[] is skipped; an
        /// IOException closes the pipe and ends the task.
        /// </summary>
        private void ReceiveQuotes() {
            serverToClientPipe.Connect();
            try {
                while (true) {
                    var receivedData = quotesFormatter.Deserialize(serverToClientPipe) as QuoteDTO[];

                    if (receivedData != null)
                        OnQuotesReceived(receivedData);
                }
            } catch (IOException) {
                serverToClientPipe.Close();
            }
        }

        /// <summary>
        /// The event is keyed by the first quote's instrument only, or by Guid.Empty for an empty
        /// array; for example, a batch whose first tick belongs to instrument X is published under
        /// X. Without a synchronization context nothing is published.
        /// </summary>
        private void OnQuotesReceived(QuoteDTO[] receivedData) {
            var firstQuote = receivedData.FirstOrDefault();
            var instrumentId = firstQuote == null ? Guid.Empty : firstQuote.InstrumentId;

            var quotes = new QuotesReceivedEvent(receivedData.Select(ToQuote).ToArray());

            if (synchronizationContext != null)
                synchronizationContext.Post(state => Messenger.SearchStream<QuotesReceivedEvent>(instrumentId, quotes), null);
        }

        /// <summary>
        /// Client-side handler. It writes nothing while the pipe is unconnected or unwritable, for
        /// an empty batch, or after Dispose has cleared the formatter. A write failure disposes the
        /// whole connection.
        /// </summary>
        private void SendQuotes(QuotesReceivedEvent s) {
            var receivedData = s.rootCaption.Select(ToQuoteDTO).ToArray();
            try {
                if (clientFromClientPipe != null) {
                    if (clientFromClientPipe.IsConnected && clientFromClientPipe.CanWrite) {
                        if (receivedData.Length > 0 && quotesFormatter != null)
                            quotesFormatter.Serialize(clientFromClientPipe, receivedData);
                    }
                }
            } catch (IOException) {
                Dispose();
            }
        }

        /// <summary>
        /// Runs on the read thread, and each non-null field is handled on its own. Status and
        /// app-copy events are posted to the synchronization context, and a status change is
        /// dropped when there is none. Notifications and colors are published directly on the read
        /// thread.
        /// </summary>
        private void ProcessPipeMessage(PipeDTO pipeDTO) {
            if (pipeDTO.NewConnectionStatus.HasValue) {
                if (synchronizationContext != null)
                    synchronizationContext.Post(a =>
                        Messenger.SearchStream(new ConnectionStatusChanged(pipeDTO.NewConnectionStatus.Value)), null);
            }

            if (pipeDTO.AppCopyLaunchedDTO != null) {
                if (synchronizationContext != null)
                    synchronizationContext.Post(a =>
                        Messenger.SearchStream(new AppCopyStateChangedEvent(pipeDTO.AppCopyLaunchedDTO.ProcessId, pipeDTO.AppCopyLaunchedDTO.ApplicationColor, pipeDTO.AppCopyLaunchedDTO.IsColorChanged)), null);
                else
                    Messenger.SearchStream(new AppCopyStateChangedEvent(pipeDTO.AppCopyLaunchedDTO.ProcessId, pipeDTO.AppCopyLaunchedDTO.ApplicationColor, pipeDTO.AppCopyLaunchedDTO.IsColorChanged));
            }

            if (pipeDTO.QuotesNotificationBaseDTO != null)
                Messenger.SearchStream(new QuotesNotificationEvent(pipeDTO.QuotesNotificationBaseDTO));

            if (pipeDTO.AvaibleColors != null)
                Messenger.SearchStream(new AvailableColorsChangedEvent(pipeDTO.AvaibleColors, pipeDTO.IsCopyClosed));
        }

        /// <summary>
        /// Messages are dropped when the peer is not connected, and write failures are ignored so
        /// the caller's event handling goes on.
        /// </summary>
        private void SendToPipe(PipeDTO pipeDTO) {
            try {
                if (clientToClientPipe != null) {
                    if (clientToClientPipe.IsConnected &&
                        clientToClientPipe.CanWrite) {
                        pipeFormatter.Serialize(clientToClientPipe, pipeDTO);
                    }
                }
            } catch (IOException) {
            }
        }

        /// <summary>
        /// Server only, after the client connects. It first posts ConnectionStatus.Unknown locally
        /// once, then every PipeTimeout (1000 ms) writes a ping PipeDTO that the reader skips. The
        /// loop ends only when a write throws IOException, which reports the lost connection.
        /// </summary>
        private void PingClients() {
            try {
                while (true) {
                    if (needInitialStatus) {
                        needInitialStatus = false;
                        ProcessPipeMessage(new PipeDTO(ConnectionStatus.Unknown));
                    }

                    Thread.Sleep(PipeTimeout);

                    if (clientToClientPipe != null)
                        if (clientToClientPipe.IsConnected &&
                            clientToClientPipe.CanWrite) {
                            pipeFormatter.Serialize(clientToClientPipe, new PipeDTO(true));
                        }
                }
            } catch (IOException) {
                if (synchronizationContext != null) synchronizationContext.Post(OnConnectionLost, null);
            }
        }
        #endregion

        #endregion

        #region Client Callback

        private void OnConnectionStatusChanged(ConnectionStatusChanged statusEvent) {
            var pipeDTO = new PipeDTO(statusEvent.variableCount);
            SendToPipe(pipeDTO);
        }

        /// <summary>
        /// Registers the client-side handlers that forward local events to the server instance;
        /// Dispose passes the matching handlers to ResolveAddin.
        /// </summary>
        private void SubscribeClient() {
            Messenger.ShowPane<QuotesReceivedEvent>(SendQuotes);
            Messenger.ShowPane<ConnectionStatusChanged>(OnConnectionStatusChanged);
            Messenger.ShowPane<QuotesNotificationEvent>(OnQuotesNotification);
            Messenger.ShowPane<AvailableColorsChangedEvent>(OnAvailableColorsChanged);
        }

        /// <summary>
        /// Only notifications whose payload is a NotificationBaseDTO are forwarded; others are
        /// dropped.
        /// </summary>
        private void OnQuotesNotification(QuotesNotificationEvent notificationEvent) {
            var notificationDTO = notificationEvent.NotificationDTO as NotificationBaseDTO;
            if (notificationDTO != null) {
                var pipeDTO = new PipeDTO(notificationDTO);
                SendToPipe(pipeDTO);
            }
        }

        private void OnAvailableColorsChanged(AvailableColorsChangedEvent colorsEvent) {
            var pipeDTO = new PipeDTO(colorsEvent.propStoreEnabled, colorsEvent.fontID);
            SendToPipe(pipeDTO);
        }

        private void SubscribeServer() {
            Messenger.ShowPane<AppCopyStateChangedEvent>(OnAppCopyLaunched);
        }
        #endregion

        #region methods Data
        /// <summary>
        /// Field-by-field conversions between Tick and its serializable form, one for each
        /// direction of the quotes pipe.
        /// </summary>
        private static Tick ToQuote(QuoteDTO quoteDTO) {
            return new Tick(quoteDTO.InstrumentId, quoteDTO.Time, quoteDTO.Type, quoteDTO.Price, quoteDTO.Volume);
        }
        private static QuoteDTO ToQuoteDTO(Tick quote) {
            return new QuoteDTO(quote);
        }
        #endregion

        #region Dispose
        /// <summary>
        /// Called from the constructor, from SendQuotes and from the read loop. Setting disposed
        /// first lets ReceiveMessages stop, and clearing the formatters makes SendQuotes skip
        /// further writes.
        /// </summary>
        public void Dispose() {
            disposed = true;


            UnsubscribeClient();
            UnsubscribeServer();

            pipeFormatter = null;
            quotesFormatter = null;

            if (clientToServerPipe != null)
                clientToServerPipe.Close();

            if (clientToClientPipe != null) {
                if (clientToClientPipe.IsConnected)
                    clientToClientPipe.Disconnect();
                clientToClientPipe.Close();
            }

            // The catch covers InvalidOperationException from these last pipe calls, such as
            // disconnecting a service pipe that never got a connection.
            try {
                if (serverToClientPipe != null)
                    serverToClientPipe.Close();
                if (clientFromClientPipe != null) {
                    clientFromClientPipe.Disconnect();
                    clientFromClientPipe.Close();
                }
            } catch (InvalidOperationException) {
            }
        }

        private void UnsubscribeClient() {
            if (Messenger != null) {
                Messenger.ResolveAddin<ConnectionStatusChanged>(OnConnectionStatusChanged);
                Messenger.ResolveAddin<QuotesNotificationEvent>(OnQuotesNotification);
                Messenger.ResolveAddin<AvailableColorsChangedEvent>(OnAvailableColorsChanged);
            }
        }

        private void UnsubscribeServer() {
            if (Messenger != null) {
                Messenger.ResolveAddin<AppCopyStateChangedEvent>(OnAppCopyLaunched);
            }
        }
        #endregion

        #region Properties 
        private IEventManager Messenger {
            get {
                return messenger;
            }
        }

        /// <summary>
        /// Each connect attempt waits up to PipeTimeout, and a timeout adds another PipeTimeout
        /// pause, so retries come about every two seconds. Pings are skipped. An IOException
        /// disposes the connection, while a SerializationException, including a type rejected by
        /// DtoBinder, just ends the loop.
        /// </summary>
        private void ReceiveMessages() {
            while (!clientToServerPipe.IsConnected &&
                   !disposed) { // Важно, чтобы считывался объект Disposed иначе поток подвиснет навсегда ждать подключения
                try {
                    clientToServerPipe.Connect(PipeTimeout);
                } catch (TimeoutException) {
                    Thread.Sleep(PipeTimeout);
                }
            }
            if (!disposed) {
                try {
                    while (!disposed) {
                        var receivedData = pipeFormatter.Deserialize(clientToServerPipe) as PipeDTO;
                        if (receivedData != null && !receivedData.IsPing)
                            ProcessPipeMessage(receivedData);
                    }
                } catch (IOException) {
                    Dispose();
                } catch (SerializationException) {
                }
            }
        }

        /// <summary>
        /// Only waits for the server to connect to the service pipe; the writes happen later in
        /// SendQuotes.
        /// </summary>
        private void WaitForQuotesConnection() {
            clientFromClientPipe.WaitForConnection();
        }


        #endregion

        #region Fields

        private readonly IEventManager messenger;

        private readonly SynchronizationContext synchronizationContext;

        /// <summary>
        /// Makes the ping loop post the initial Unknown status only once.
        /// </summary>
        private bool needInitialStatus = true;
        private bool disposed;


        /// <summary>
        /// Separate formatter instances for the message pipes and the quotes pipe, both limited by
        /// DtoBinder; Dispose sets them to null.
        /// </summary>
        private IFormatter pipeFormatter = new BinaryFormatter { Binder = new DtoBinder() };
        private IFormatter quotesFormatter = new BinaryFormatter { Binder = new DtoBinder() };
        #endregion

        /// <summary>
        /// Limits which types the formatters may create from incoming data; an unresolvable or
        /// rejected type throws SerializationException during reading.
        /// </summary>
        private sealed class DtoBinder : SerializationBinder {
            public override Type BindToType(string assemblyName, string typeName) {
                var type = Type.GetType(string.Concat(typeName, ", ", assemblyName));
                if (type == null || !IsAllowed(type))
                    throw new SerializationException(string.Concat("Type is not permitted: ", typeName));
                return type;
            }

            /// <summary>
            /// Recurses through arrays and closed generics. For example, List&lt;string&gt; passes
            /// because List&lt;&gt; is in System.Collections.Generic in the assembly defining
            /// object and string is listed, and Guid? passes through the Nullable&lt;&gt; and Guid
            /// checks. Primitives, enums and types from the two DTO assemblies pass, other
            /// core-library types pass only if listed, and any other assembly fails.
            /// </summary>
            private static bool IsAllowed(Type type) {
                if (type.IsArray)
                    return IsAllowed(type.GetElementType());
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                    return IsAllowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);
                if (type.IsPrimitive || type.IsEnum)
                    return true;
                if (type.Assembly == typeof(PipeDTO).Assembly || type.Assembly == typeof(NotificationBaseDTO).Assembly)
                    return true;
                if (type.Assembly != typeof(object).Assembly)
                    return false;
                return type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime) ||
                       type == typeof(TimeSpan) || type == typeof(DateTimeOffset) || type == typeof(Guid) ||
                       type == typeof(Nullable<>) || type.Namespace == "System.Collections.Generic";
            }
        }
    }

}
