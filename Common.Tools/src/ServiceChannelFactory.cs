/*
 * Builds one WCF ChannelFactory, plain or duplex, from a named endpoint configuration and hands
 * out channels from it. The constructor attaches header behaviours, rewrites the endpoint host to
 * the configured server address, and passes a NetTcp binding to StubHelperClientScope.SortProcess,
 * all before any channel exists. Call runs a delegate through Duplex. Duplex opens a fresh
 * channel, invokes the delegate and closes the channel; on a session id error it logs in again and
 * retries on a new channel. Other failures are logged and passed on after the channel is aborted
 * or handed to the close helper.
 */
using System;
using System.ServiceModel;
using GarsaVik.Common.Contracts.Client.Global;
using GarsaVik.Common.Tools.Session;

namespace Common.Tools
{
    /// <summary>
    /// 管理客户端通讯对象的实例化。
    /// </summary>
    /// <typeparam name="TChannel">服务端契约的类型。</typeparam>
    public sealed class ServiceChannelFactory<TChannel> where TChannel : class
    {
        /// <summary>
        /// 创建通道的工厂。
        /// </summary>
        private readonly ChannelFactory<TChannel> channelFactory;

        /// <summary>
        /// 传输访问令牌。
        /// </summary>
        private readonly LoginInfo LoginTokenInfo;

        // 同步对象。
        private readonly object syncObject = new object();

        /// <summary>
        /// 初始化WCF客户端实例。
        /// </summary>
        /// <param name="isDuplex">是否构造双工工厂。</param>
        /// <param name="configName">Web配置文件中指定的地址。</param>
        /// <param name="isWaitReply">决定WCF通讯的方式是否为等待回复。</param>
        /// <param name="instanceContext">由客户端构造的用于订阅消息的上下文，服务端通过调用该上下文的技术实现客户端的数据更新。</param>
        /// <param name="LoginTokenInfo">此次调用服务端的令牌。</param>
        private ServiceChannelFactory(bool isDuplex, string configName, InstanceContext instanceContext, bool isWaitReply, LoginInfo LoginTokenInfo) {
            _logger.Trace("开始实例化通道工厂。", configName);

            // configName is checked first. A duplex factory also needs instanceContext, because
            // DuplexChannelFactory delivers callbacks to it.
            if (string.IsNullOrEmpty(configName)) {
                throw new ArgumentNullException("缺少端点名称。");
            }

            if (instanceContext == null) {
                if (isDuplex) {
                    throw new ArgumentNullException("缺少上下文对象。");
                }
            }
            this.LoginTokenInfo = LoginTokenInfo;

            this.channelFactory = isDuplex
                ? new DuplexChannelFactory<TChannel>(instanceContext, configName)
                : new ChannelFactory<TChannel>(configName);

            //提供了访问令牌的情况下，将设置访问令牌的行为附加到通道上。
            if (LoginTokenInfo != null) {
                // The token inspector is added only when a token is given; the role inspector
                // below is added to every factory.
                this.channelFactory.Endpoint.Behaviors.Add(new LoginInfoHeaderInspector(LoginTokenInfo));
            }

            //行为，处理跨域问题
            this.channelFactory.Endpoint.Behaviors.Add(new RoleHeaderInspector());

            _logger.Trace("结束实例化通道工厂。");

            //解决WFE3中获取的地址为内网地址的问题
            this.channelFactory.Endpoint.Address = ReplaceHost(this.channelFactory.Endpoint.Address);

            //设置NetTcp服务请求的客户端证书，为了避免服务端没有开启防火墙认证客户端证书，放在这个位置初始化证书
            NetTcpBinding netTcpBinding = this.channelFactory.Endpoint.Binding as NetTcpBinding;
            if (netTcpBinding != null) {
                // Certificate setup happens after the address is rewritten, and only for NetTcp
                // bindings; other bindings are left as configured.
                StubHelperClientScope.SortProcess(netTcpBinding);
            }
        }

        /// <summary>
        /// 初始化WCF客户端实例。
        /// </summary>
        /// <param name="configName">Web配置文件中指定的地址。</param>
        /// <param name="isWaitReply">决定WCF通讯的方式是否为等待回复。</param>
        /// <param name="LoginTokenInfo">此次调用服务端的令牌。</param>
        public ServiceChannelFactory(string configName, bool isWaitReply = true, LoginInfo LoginTokenInfo = null)
            : this(false, configName, null, isWaitReply, LoginTokenInfo) {
        }

        /// <summary>
        /// 初始化WCF双工客户端实例。
        /// </summary>
        /// <param name="configName">Web配置文件中指定的地址。</param>
        /// <param name="instanceContext">由客户端构造的用于订阅消息的上下文，服务端通过调用该上下文的技术实现客户端的数据更新。</param>
        /// <param name="isWaitReply">决定WCF通讯的方式是否为等待回复。</param>
        /// <param name="LoginTokenInfo">此次调用服务端的令牌。</param>
        public ServiceChannelFactory(string configName, InstanceContext instanceContext, bool isWaitReply = true, LoginInfo LoginTokenInfo = null)
            : this(true, configName, instanceContext, isWaitReply, LoginTokenInfo) {
        }

        /// <summary>
        /// Log记录
        /// </summary>
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 停止连接并释放 WCF客户端实例。
        /// </summary>
        private static void CloseChannel(ICommunicationObject obj, bool abort) {
            // Null is ignored, so callers can pass a channel that was never created.
            if (obj == null) {
                return;
            }

            try {
                // A faulted channel is never closed, because Close would throw on it; it is aborted
                // when abort is true and left alone otherwise.
                if (obj.State == CommunicationState.Faulted) {
                    if (abort) {
                        obj.Abort();
                    }
                    return;
                }

                // If Close throws, the channel is aborted and that exception is rethrown; when
                // this runs inside a catch block in Duplex, it replaces the exception being
                // handled.
                obj.Close();
            }
            catch (Exception ex) {
                LogTool.ShowPane(ex, _logger, "源：CloseWcf");
                obj.Abort();
                throw;
            }
        }

        /// <summary>
        /// 对从配置文件中获取的地址进行转换，将主机替换为设置的服务器地址。
        /// </summary>
        /// <param name="address">原始的终端地址</param>
        /// <returns>转换后的终端地址</returns>
        private static EndpointAddress ReplaceHost(EndpointAddress address) {
            if (address == null) {
                throw new ArgumentNullException("参数中要设置的访问地址不能为null");
            }
            // An empty ServerIP, or a host that already equals it ignoring case, leaves the
            // address unchanged.
            if (string.IsNullOrEmpty(DatabaseAttributeClientScope.SplitAddin.ServerIP)) {
                return address;
            }

            Uri originalUri = address.Uri;

            if (string.Compare(originalUri.DnsSafeHost, DatabaseAttributeClientScope.SplitAddin.ServerIP, StringComparison.OrdinalIgnoreCase) == 0) {
                return address;
            }

            string oldUriHost = originalUri.DnsSafeHost;
            string url = originalUri.ToString();
            int index = url.IndexOf(oldUriHost);
            string newUrl = url.Remove(index, oldUriHost.Length).Insert(index, DatabaseAttributeClientScope.SplitAddin.ServerIP);
            Uri newUri = new Uri(newUrl);

            // The new address is built from the Uri alone, so nothing but the Uri is carried over
            // from the original address.
            return new EndpointAddress(newUri);
        }

        /// <summary>
        /// 打开通道，调用服务并返回结果。
        /// </summary>
        private TResult Duplex<TResult>(Func<TChannel, TResult> f, int retryTimes) {
            IClientChannel channel = null;

            try {
                // Every call creates a new channel, and on success the channel is closed right
                // after the delegate returns.
                TChannel client = CreateChannel();
                channel = (IClientChannel)client;

                ((ICommunicationObject)channel).Open();
                TResult result = f(client);
                ((ICommunicationObject)channel).Close();

                return result;
            }
            catch (TimeoutException ex) {
                LogTool.ShowPane(ex, _logger, "OpenWCF - TimeoutException");
                // A timed-out channel is aborted, not closed; the null check covers a timeout
                // thrown before the channel was assigned.
                channel?.Abort();
                throw;
            }
            catch (WrongSessionIDException ex) {
                // session id错误的情况下，允许重建连接。
                // The rejected channel is closed, whether the call then fails past the limit or
                // is retried on a new channel.
                CloseChannel((ICommunicationObject)channel, true);
                // Call starts at 1, so attempts 1 to 5 can fail this way; the fifth failure has
                // retryTimes 5 and ends the retries with InvalidOperationException.
                if (retryTimes > 4) {
                    throw new InvalidOperationException("尝试重连失败次数超出允许限度（5次）。");
                }

                _logger.Debug("Session ID Issue, wait 1 ms and reconnect.");

                // The new session id from the exception is sent with the stored token before the
                // next attempt, which runs on a fresh channel.
                DatabaseAttributeClientScope.SplitAddin.Login(ex.NewSessionID, LoginTokenInfo);
                return Duplex<TResult>(f, retryTimes + 1);
            }
            catch (EndpointNotFoundException ex) {
                LogTool.ShowPane(ex, _logger, "OpenWCF - EndpointNotFoundException");
                CloseChannel((ICommunicationObject)channel, false);
                // The endpoint failure is wrapped in TerminalEndpointNotFoundException, with the
                // original kept as the inner exception.
                throw new TerminalEndpointNotFoundException("无法查找请求的终端连接，请检查网络或设置终端地址的文件是否正确。", ex);
            }
            catch (Exception ex) {
                LogTool.ShowPane(ex, _logger, "OpenWCF");
                CloseChannel((ICommunicationObject)channel, false);
                throw;
            }
        }

        /// <summary>
        /// 获取创建通道的工厂。
        /// </summary>
        public ChannelFactory<TChannel> ShowPane {
            // Exposes the underlying factory so its endpoint can be inspected or changed.
            get { return channelFactory; }
        }

        /// <summary>
        /// 创建一个通道并返回。
        /// </summary>
        public TChannel CreateChannel() {
            // syncObject makes channels on one factory instance get created one at a time.
            lock (syncObject) {
                try {
                    _logger.Trace<EndpointAddress>("源：DoDuplex。EndpointAddress：{0}", channelFactory.Endpoint.Address);
                    return channelFactory.CreateChannel();
                }
                catch (Exception x) {
                    LogTool.ShowPane(x, _logger, "源：OpenChannel");
                    throw;
                }
            }
        }
        /// <summary>
        /// 通过通道调用服务并返回结果。
        /// </summary>
        /// <typeparam name="TResult">返回值的类型。</typeparam>
        /// <param name="f">调用服务的委托。</param>
        public TResult Call<TResult>(Func<TChannel, TResult> f) {
            if (f == null) {
                throw new ArgumentNullException("指定的委托对象为空。");
            }

            // Starting at 1 sets the retry count that Duplex compares against its limit.
            return Duplex<TResult>(f, 1);
        }

        /// <summary>
        /// 通过通道调用服务。
        /// </summary>
        /// <param name="f">调用服务的委托。</param>
        public void Call(Action<TChannel> f) {
            if (f == null) {
                throw new ArgumentNullException("指定的委托对象为空。");
            }

            // The action is wrapped to return a dummy value so it can reuse the same retry and
            // cleanup path.
            Duplex(client =>
            {
                f(client);
                return 1;
                }, 1);
        }

        /// <summary>
        /// 关闭返回的通道。
        /// </summary>
        /// <param name="service">创建时得到的通道。</param>
        public void CloseChannel(TChannel service) {
            // A service object that is not an ICommunicationObject becomes null in the cast below
            // and is then ignored.
            if (service == null) {
                return;
            }

            // abort is true, so a faulted channel is aborted instead of closed.
            CloseChannel(service as ICommunicationObject, true);
        }

        /// <summary>
        /// 打开指定的通道。
        /// </summary>
        public void OpenChannel(TChannel service) {
            if (service == null) {
                return;
            }
            ICommunicationObject channel = service as ICommunicationObject;
            // Objects that are not communication objects are skipped without being reported.
            if (channel == null) {
                return;
            }
            channel.Open();
        }
    }
}
