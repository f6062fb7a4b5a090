using System.Collections.Generic;
using Client.View;
using Model;
using Model.Client;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>The trade commands after the trade account is logged out (parts 016 and 008).</summary>
    public class LogoutTests
    {
        private sealed class Windows : WindowOrderManagement
        {
            public Windows(IEventManager events, IClientTradeProcessor processor) : base(events, null, null)
            {
                ClientTradeProcessor = processor;
            }
        }

        [Fact]
        public void TradeCommandsCannotRunOnceTheAccountIsLoggedOutOrItsConnectionLost()
        {
            // The trade processor is made before the order windows, as the MEF host makes them.
            var events = new DomainEventService();
            var processor = new ClientTradeService(events, new LoginService(), null, new NoRepositories());
            var windows = new Windows(events, processor);
            var announced = new List<bool>();
            windows.PropertyChanged += (sender, e) => announced.Add(windows.CanExecuteTradeCommand);
            var account = Make.Account(events);

            events.Publish(account.Id, new AccountLoggedInNotification(account, false));
            // A lost connection and a logout's closing of it are announced alike, on the account's channel.
            events.Publish(account.Id, new AccountLoggedOutEvent(account.Id));

            Assert.Equal(new[] { true, false }, announced);
            Assert.Null(processor.Current);
        }
    }
}
