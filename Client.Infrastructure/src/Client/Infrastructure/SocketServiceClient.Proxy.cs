/*
 * Runs a TCP client for a quote feed. Init stores the session id, resolves a host and port,
 * connects, sends the session id and starts a ping timer. Each receive callback appends bytes to a
 * shared buffer, cuts it into frames that each start with a 4-byte size, deserializes each frame
 * as a ServiceMessage and raises the matching events. Pings are timed with stopwatches that the
 * timer thread queues and the receive thread settles, so that queue is locked. After Init, callers
 * can pick instruments, and Dispose ends the client for good.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using Client.ProgramSettings;
using Proxy.Api.Helpers;

namespace Client.Infrastructure
{
    /// <summary>
    /// Implements the quote proxy contract; every outgoing ClientMessage goes through SendMessage
    /// or SendPingMessage, and every incoming message goes through HandleMessage.
    /// </summary>
    internal sealed class SocketServiceClient : Proxy.Api.Ouotes.IOuotesProxyOperations, IDisposable
    {
        /// <summary>
        /// pingInterval must be null or a boxed ushort, because unboxing to ushort throws
        /// InvalidCastException for any other boxed type, such as an int. When it is null, the
        /// interval is 3 seconds.
        /// </summary>
        public SocketServiceClient(string serverAddress, object pingInterval)
        {
            // Each event starts with an empty handler, so the class can raise it without a null
            // check.
            this.Error = delegate { };
            this.StateChanged = delegate { };
            this.NewQuotes = delegate { };
            this.NewErrorStatus = delegate { };
            this.NewAlert = delegate { };
            this.DelayPing = delegate { };
            this.serverAddress = serverAddress;
            // With the default, 3 becomes 3000 ms for the timer in Init.
            pingIntervalSeconds = (ushort)(pingInterval ?? DefaultPingInterval);
        }
        
        #region Proxy.Api.Ouotes.IOuotesProxyOperations Members

        public event Proxy.Api.Ouotes.OnErrorEventHandler Error;

        public event Proxy.Api.Ouotes.OnStateChangedEventHandler StateChanged;

        public event Proxy.Api.Ouotes.OnNewQuotesEventHandler NewQuotes;

        public event Proxy.Api.Ouotes.OnNewErrorStatusEventHandler NewErrorStatus;

        public event Proxy.Api.Ouotes.OnNewAlertEventHandler NewAlert;

        public event Proxy.Api.Ouotes.OnDelayPingEventHandler DelayPing;

        /// <summary>
        /// The state checks come first, then the session id is stored under syncRoot, and the
        /// network work happens outside the lock.
        /// </summary>
        public void Init(System.Guid sessionId)
        {
            if (state == Proxy.Api.Ouotes.Enum.State.Failed)
            {
                throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(6119));
            }
            if (state == Proxy.Api.Ouotes.Enum.State.Disposed)
            {
                throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(6160));
            }
            lock (syncRoot)
            {
                if (DriveSettingsTreeNodeEditor.FreeComponent(currentSessionId, System.Guid.Empty))
                {
                    throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(6211));
                }
                if (ControlEditorTreeNodeEditor.FreeComponent(sessionId, System.Guid.Empty))
                {
                    throw new ArgumentException(ContextLoaderTreeNodeEditor.FreeDatabase(5723));
                }
                currentSessionId = sessionId;
            }

            // A failed permission demand is only reported through Error and does not stop the
            // connect attempt.
            var connection = CheckPermissions().Connect();
            // A null result means Connect already reported its failure, so no session id is sent
            // and no timer is started.
            if (connection == null)
            {
                return;
            }
            connection.SendSessionId();
            // The due time and the period are both the interval, so with the default the first
            // ping goes out 3000 ms after Init and then every 3000 ms. The largest ushort, 65535 ×
            // 1000, still fits in an int.
            pingTimer = new Timer(OnPingTimer, null, pingIntervalSeconds * 1000, pingIntervalSeconds * 1000);
        }
        #endregion

        #region IDisposable Members
        public void Dispose()
        {
            if (pingTimer != null)
            {
                pingTimer.Dispose();
                pingTimer = ResourceTokenTreeNodeEditor.versionList;
            }

            // This is set before the handlers are replaced, so current subscribers still get
            // StateChanged(Disposed). Afterwards the setter ignores all changes.
            CurrentState = Proxy.Api.Ouotes.Enum.State.Disposed;
            // Replacing the handlers means callbacks that run after disposal, such as a late
            // receive, reach no subscriber.
            Error = delegate { };
            StateChanged = delegate { };
            NewErrorStatus = delegate { };
            NewQuotes = delegate { };
            NewAlert = delegate { };
            DelayPing = delegate { };

            // close connection
            try
            {
                if (socket != null)
                {
                    socket.Shutdown(SocketShutdown.Both);
                }
            }
            catch (System.Exception) // exception may raise on shutdown, but it is not important
            {
            }
            finally
            {
                if (socket != null)
                {
                    socket.Close();
                }
            }
        }
        #endregion

        #region Fields

        /// <summary>
        /// Each frame on the wire is a 4-byte message size followed by that many message bytes.
        /// </summary>
        private const int HeaderSize = 4; // Protocol. 4 byte for size of data and rest bytes -> datasize.
        private const ushort DefaultPingInterval = 3;

        private Proxy.Api.Ouotes.Enum.State state;
        private System.Guid currentSessionId;
        private readonly string serverAddress;
        private readonly ushort pingIntervalSeconds;
        private Socket socket;
        private Timer pingTimer;
        /// <summary>
        /// Seeded once per process and used only to pick one of the addresses DNS returns.
        /// </summary>
        private static readonly Random random = new Random(DateTime.UtcNow.Millisecond);
        /// <summary>
        /// Holds bytes across receive callbacks until a whole frame is present.
        /// </summary>
        private List<byte> receivedBuffer = new List<byte>();
        private int receiveBufferSize = 1024;
        /// <summary>
        /// Zero means the next 4 buffered bytes are a size header. Any other value is the body
        /// length of a frame whose header was already removed.
        /// </summary>
        private volatile int pendingMessageSize;
        private readonly object syncRoot = new object();
        private readonly QuoteExtractor quotesMerger = new QuoteExtractor();
        /// <summary>
        /// Holds stopwatches for pings that were sent but not yet answered.
        /// </summary>
        private LinkedList<Stopwatch> pendingPings = new LinkedList<Stopwatch>();

        /// <summary>
        /// Runs once, before the first instance is created, so serialization is set up before any
        /// message is handled.
        /// </summary>
        static SocketServiceClient()
        {
            Proxy.Api.Ouotes.SerializationManager.Initialize();
        }
        #endregion

        #region Privates

        #region Properties

        private Proxy.Api.Ouotes.Enum.State CurrentState
        {
            get
            {
                return state;
            }
            set
            {
                // Disposed is terminal: no later value is stored and no StateChanged is raised.
                // Setting the current value again also raises nothing.
                if (state == value || state == Proxy.Api.Ouotes.Enum.State.Disposed)
                {
                    return;
                }

                state = value;
                StateChanged(value);
            }
        }

        #endregion

        #region Methods

        #region Main methods

        private SocketServiceClient CheckPermissions()
        {
            try
            {
                // Asks for TCP connect rights to any host and port.
                new SocketPermission(NetworkAccess.Connect, TransportType.Tcp, "", SocketPermission.AllPorts).Demand();
            } 
            catch (System.Exception error)
            {
                Error(error);
            }

            return this;
        }

        private static IPEndPoint ResolveEndPoint(string address)
        {
            // Group 1 of the match is used as the host name and group 2 as the port.
            var match = Regex.Match(address, ContextLoaderTreeNodeEditor.FreeDatabase(6276));
            // DNS failures and a port that is not a number throw here, before Connect's try block,
            // so those exceptions reach Init's caller instead of Error.
            var addresses = Dns.GetHostAddresses(match.Groups[1].Value);
            var hostAddress = addresses[random.Next((int)AddinFactoryTreeNodeEditor.FreeComponent(addresses))];
            int port = Convert.ToInt32(match.Groups[2].Value);

            return new IPEndPoint(hostAddress, port);
        }

        private SocketServiceClient Connect()
        {
            var serverLocation = ResolveEndPoint(serverAddress);

            try
            {
                // NoDelay = false leaves Nagle's algorithm on, so small sends may be combined.
                socket = new Socket(serverLocation.AddressFamily, SocketType.Stream, ProtocolType.Tcp) {NoDelay = false};
                socket.Connect(serverLocation);
                StartReceiving();
                return this;
            } 
            catch (System.Exception error)
            {
                Error(error);
            }

            return PaneDictionaryTreeNodeEditor.versionList;
        }

        /// <summary>
        /// Only an Idle client may start receiving. It moves to Using, which raises StateChanged,
        /// and posts one receive of 4 bytes.
        /// </summary>
        private void StartReceiving()
        {
            lock (syncRoot)
            {
                if (CurrentState != Proxy.Api.Ouotes.Enum.State.Idle)
                {
                    var exception = new InvalidOperationException();
                    Error(exception);
                    throw exception;
                }

                CurrentState = Proxy.Api.Ouotes.Enum.State.Using;
                var datasize = ActivatorContextTreeNodeEditor.FreeComponent(4);
                socket.BeginReceive(datasize, 0, 4, SocketFlags.None, OnDataReceived, datasize);
            }
        }

        /// <summary>
        /// Example: the buffer holds a 4-byte header encoding 10 plus 6 body bytes. The header is
        /// removed, pendingMessageSize becomes 10, and since 10 &gt; 6 the loop stops. Once the
        /// next callback adds 4 more bytes, the 10-byte frame is cut out and handled.
        /// </summary>
        private void ProcessReceivedData()
        {
            while (receivedBuffer.Count > 4)
            {
                if (pendingMessageSize == 0)
                {
                    var sizeData = ActivatorContextTreeNodeEditor.FreeComponent(4);

                    lock (receivedBuffer)
                    {
                        receivedBuffer.CopyTo(0, sizeData, 0, 4);
                        receivedBuffer.RemoveRange(0, 4);
                    }

                    // BitConverter reads the size in the machine's byte order, the same order
                    // SendMessage writes it in.
                    pendingMessageSize = BitConverter.ToInt32(sizeData, 0);
                }

                if (pendingMessageSize > receivedBuffer.Count)
                {
                    break;
                }

                var messageData = ActivatorContextTreeNodeEditor.FreeComponent(pendingMessageSize);

                lock (receivedBuffer)
                {
                    receivedBuffer.CopyTo(0, messageData, 0, pendingMessageSize);
                    receivedBuffer.RemoveRange(0, pendingMessageSize);
                    // The frame's bytes are removed before it is deserialized, so a frame that
                    // fails to deserialize is reported and skipped, and the loop goes on with the
                    // next one.
                    pendingMessageSize = 0;
                }

                try
                {
                    var message = Serializer<Proxy.Api.Ouotes.DTO.ServiceMessage>.Deserialize(messageData);
                    HandleMessage(message);
                } 
                catch (System.Exception error)
                {
                    Error(error);
                }
            }
        }

        /// <summary>
        /// Only one receive is outstanding at a time, because the next one is posted only after
        /// this one is processed. Buffer parsing therefore never runs in two callbacks at once.
        /// </summary>
        private void OnDataReceived(IAsyncResult result)
        {
            try
            {
                var length = socket.EndReceive(result);
                // Zero bytes means the server closed the connection, so no further receive is
                // posted.
                if (length == 0)
                {
                    return;
                }
                var messageBytes = DialogScopeTreeNodeEditor.FreeComponent(result.AsyncState);
                // Trims the receive buffer to the bytes actually read before they are appended.
                Array.Resize(ref messageBytes, length);
                receivedBuffer.AddRange(messageBytes);
                ProcessReceivedData();

                var data = ActivatorContextTreeNodeEditor.FreeComponent(receiveBufferSize);
                socket.BeginReceive(data, 0, receiveBufferSize, SocketFlags.None, OnDataReceived, data);
            }
            catch (ObjectDisposedException)
            {
                // The closed socket is recorded by writing the field directly, so no StateChanged
                // is raised.
                state = Proxy.Api.Ouotes.Enum.State.Failed;
            } 
            catch (System.Exception error)
            {
                Error(error);
            }
        }
        #endregion

        #region Events

        /// <summary>
        /// One message can carry an error status, quotes, a ping reply and an alert. Each part is
        /// checked in that order.
        /// </summary>
        private void HandleMessage(Proxy.Api.Ouotes.DTO.ServiceMessage message)
        {
            if (message.ErrorStatus != Proxy.Api.Ouotes.Enum.ErrorStatus.NoError)
            {
                NewErrorStatus(message.ErrorStatus);
            }

            // && binds tighter than ||, so this holds when there are any deltas, any quotes, or
            // positive DeltaTicks.
            if ((message.Deltas != null && message.Deltas.Count > 0) || message.Quotes != null && message.Quotes.Count > 0 || message.DeltaTicks > 0)
            {
                // The merger combines full quotes and deltas using the message's EtalonTime and
                // DeltaTicks, and the result is raised as NewQuotes.
                var deltas = quotesMerger.Process(message.Quotes, message.Deltas, message.EtalonTime, message.DeltaTicks);
                NewQuotes(deltas);
            }

            // One ping reply settles every outstanding ping. The queue is copied and cleared under
            // the lock, and the stopwatches are stopped outside it.
            if (message.Ping)
            {
                List<Stopwatch> arr;
                lock (pendingPings)
                {
                    if (pendingPings.First == null)
                    {
                        return;
                    }

                    arr = pendingPings.ToList();
                    pendingPings.Clear();
                }

                arr.ForEach
                (
                    stopwatch =>
                    {
                        stopwatch.Stop();
                    }
                );

                // Averages the stopwatches by dividing each one before summing. With two pings at
                // 10 and 30 ms, 5 + 15 = 20 ms is reported.
                var roundtrip = arr.Sum(sw => sw.ElapsedMilliseconds / arr.Count);
                DelayPing(roundtrip);
            }

            if (message.Alert != null)
            {
                NewAlert(message.Alert);
            }
        }
        #endregion

        #region Messages

        /// <summary>
        /// Builds the frame that ProcessReceivedData expects: the 4-byte size from BitConverter
        /// first, then the serialized message after it.
        /// </summary>
        private void SendMessage(Proxy.Api.Ouotes.DTO.ClientMessage message)
        {
            try
            {
                var messageBytes = Serializer<Proxy.Api.Ouotes.DTO.ClientMessage>.Serialize(message);
                var sizeBytes = BitConverter.GetBytes((int)BookmarkSettingsTreeNodeEditor.FreeComponent(messageBytes));
                var datagram = ActivatorContextTreeNodeEditor.FreeComponent((int)BookmarkSettingsTreeNodeEditor.FreeComponent(sizeBytes) + (int)BookmarkSettingsTreeNodeEditor.FreeComponent(messageBytes));

                sizeBytes.CopyTo(datagram, 0);
                messageBytes.CopyTo(datagram, (int)BookmarkSettingsTreeNodeEditor.FreeComponent(sizeBytes));

                // Before Connect creates a socket, the message is dropped without any error.
                if (socket != null)
                {
                    socket.Send(datagram);
                }
            } 
            catch (System.Exception error)
            {
                // A failed send also stops the ping timer, so there are no repeated failures every
                // interval.
                if (pingTimer != null)
                {
                    pingTimer.Dispose();
                }
                Error(error);
            }
        }

        /// <summary>
        /// Frames the message the same way as SendMessage but also times it.
        /// </summary>
        private void SendPingMessage(Proxy.Api.Ouotes.DTO.ClientMessage message)
        {
            var stopwatch = new Stopwatch();

            try
            {
                var messageBytes = Serializer<Proxy.Api.Ouotes.DTO.ClientMessage>.Serialize(message);
                var sizeBytes = BitConverter.GetBytes((int)BookmarkSettingsTreeNodeEditor.FreeComponent(messageBytes));
                var datagram = ActivatorContextTreeNodeEditor.FreeComponent((int)BookmarkSettingsTreeNodeEditor.FreeComponent(sizeBytes) + (int)BookmarkSettingsTreeNodeEditor.FreeComponent(messageBytes));

                sizeBytes.CopyTo(datagram, 0);
                messageBytes.CopyTo(datagram, (int)BookmarkSettingsTreeNodeEditor.FreeComponent(sizeBytes));

                // The stopwatch starts right before Send and is queued only after Send returns. A
                // failed send is therefore never counted in a roundtrip.
                stopwatch.Start();
                socket.Send(datagram);

                lock (pendingPings)
                {
                    pendingPings.AddLast(stopwatch);
                }
            } 
            catch (System.Exception error)
            {
                stopwatch.Stop();
                if (pingTimer != null)
                {
                    pingTimer.Dispose();
                }
                Error(error);
            }
        }

        private void Ping()
        {
            var messageObj = new Proxy.Api.Ouotes.DTO.ClientMessage();
            messageObj.Ping = true;
            SendPingMessage(messageObj);
        }

        private void SendSessionId()
        {
            var messageObj = new Proxy.Api.Ouotes.DTO.ClientMessage();
            messageObj.SessionId = currentSessionId;
            SendMessage(messageObj);
        }
        #endregion

        #region Functions

        /// <summary>
        /// Allowed in Using. Disposed is allowed only when the current window settings are a copy;
        /// Idle and Failed always throw.
        /// </summary>
        public void ChoiceInstruments(Guid[] instruments)
        {
            if (state == Proxy.Api.Ouotes.Enum.State.Idle)
            {
                throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(6307));
            }
            if (state == Proxy.Api.Ouotes.Enum.State.Failed)
            {
                throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(6119));
            }
            if (state == Proxy.Api.Ouotes.Enum.State.Disposed && !MultiWindowSettings.Current.IsCopy)
            {
                throw new InvalidOperationException(ContextLoaderTreeNodeEditor.FreeDatabase(6160));
            }
            
            var messageObj = new Proxy.Api.Ouotes.DTO.ClientMessage();
            messageObj.InstrumentId = instruments;
            SendMessage(messageObj);
        }

        /// <summary>
        /// Has no state check, only the socket guard, so before Connect nothing is sent.
        /// </summary>
        public void UnsubscribeAllInstruments()
        {
            if (socket == null)
            {
                return;
            }

            var messageObj = new Proxy.Api.Ouotes.DTO.ClientMessage();
            messageObj.Command = Proxy.Api.Ouotes.Enum.Command.UnsubscribeAllInstruments;
            SendMessage(messageObj);
        }
        #endregion

        #region Timer

        /// <summary>
        /// System.Threading.Timer calls this on a thread-pool thread, which can run at the same
        /// time as the receive callbacks.
        /// </summary>
        private void OnPingTimer(object timerState)
        {
            Ping();
        }
        #endregion

        #endregion
        #endregion
    }
}
