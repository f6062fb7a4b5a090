using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using GarsaVik.Model.Client.Login.Enums;

namespace Model.Client
{
    /// <summary>
    /// The client trade processor: logs in to a trade account through the login service, holds the
    /// account the login service reports logged in (at first or by its reconnect loop), which then
    /// follows the server's notifications, and announces it as AccountLoggedIn, drops it when it is
    /// logged out or its connection is lost, and follows the connection status.
    /// </summary>
    [Export(typeof(IClientTradeProcessor))]
    public sealed class ClientTradeService : IClientTradeProcessor
    {
        private readonly IEventManager eventManager;
        private readonly IClientLoginService loginService;
        private ConnectionStatus connectionStatus;

        public ClientTradeService(IEventManager eventManager, IClientLoginService loginService, ISystemLog systemLog,
            ConditionAttributeFunctionType repositoryFactory)
        {
            this.eventManager = eventManager;
            this.loginService = loginService;
            UserSettings = repositoryFactory.ShowResource<IUserSettingsRepository, UserSettingsEntity>();
            eventManager.Subscribe<AccountLoggedInNotification>(OnAccountLoggedIn);
            eventManager.Subscribe<ConnectionStatusChanged>(OnConnectionStatusChanged);
            eventManager.Subscribe<AccountLoggedOutEvent>(OnAccountLoggedOut);
        }

        public TradeAccount Current { get; private set; }

        public bool HasCurrentAccount => Current != null;

        public bool IsLoggedIn => HasCurrentAccount;

        public bool IsConnected => connectionStatus >= ConnectionStatus.Normal;

        public bool QuoteEditor => Current is IpammAccount;

        public bool IsIPammAccount => QuoteEditor;

        public IUserSettingsRepository UserSettings { get; }

        /// <summary>
        /// Logs in to the trade account; the account becomes Current when the login service reports
        /// it logged in.
        /// </summary>
        public Task<TradeAccount> LoginToTradeAccount(Guid accountId)
        {
            return loginService.LoginTradeAccount(accountId);
        }

        private void OnAccountLoggedIn(AccountLoggedInNotification message)
        {
            Current?.StopFollowing();
            Current = message.Account;
            Current.StartFollowing();
            eventManager.Publish(new AccountLoggedInEvent(message.Account, message.IsReconnect));
        }

        /// <summary>
        /// The account's connection was lost or closed at logout: no account is Current until the
        /// login service reports one logged in again.
        /// </summary>
        private void OnAccountLoggedOut(AccountLoggedOutEvent message)
        {
            Current?.StopFollowing();
            Current = null;
        }

        private void OnConnectionStatusChanged(ConnectionStatusChanged message)
        {
            connectionStatus = message.Status;
        }
    }
}
