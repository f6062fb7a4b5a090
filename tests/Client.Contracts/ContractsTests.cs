using System.ComponentModel.Composition.Hosting;
using Client.Contracts;
using Common.Tools;
using Xunit;

namespace Tests.ClientContracts
{
    /// <summary>The contracts that the terminal's parts share: exit event, chart ranges, login.</summary>
    public class ContractsTests
    {
        private sealed class Exit : IEventHandler<ApplicationExitInfo>
        {
            public int Code = -1;

            public void HandleEvent(ApplicationExitInfo value)
            {
                Code = value.ExitCode;
            }
        }

        [Fact]
        public void ExitEventIsOneSharedSubscriptionFromTheCatalog()
        {
            var container = new CompositionContainer(new TypeCatalog(typeof(ApplicationExitEventExport)));
            var exit = container.GetExportedValue<ISubscription<ApplicationExitInfo>>();
            Assert.Same(exit, container.GetExportedValue<ISubscription<ApplicationExitInfo>>());

            var listener = new Exit();
            exit.FreeComponent(listener);
            exit.ClearSymbol(new ApplicationExitInfo(3));
            Assert.Equal(3, listener.Code);
        }

        [Fact]
        public void ChartRangesGrowFromEmptyAndContainOnlyWholeRanges()
        {
            DoubleRange range = DoubleRange.versionList;
            Assert.True(range.ShowResource);
            range.ResolveAddin(5);
            Assert.Equal(new[] { 5d, 5d }, new[] { range.Min, range.Max });
            range.ResolveAddin(new DoubleRange(1, 3));
            range.ResolveAddin(DoubleRange.Empty);
            Assert.Equal(4, range.SplitAddin);
            Assert.True(range.ConnectBookmark(new DoubleRange(2, 5)));
            Assert.False(range.ConnectBookmark(new DoubleRange(0, 2)));
            range.Intersect(new DoubleRange(2, 9));
            Assert.Equal(new[] { 2d, 5d }, new[] { range.Min, range.Max });
        }

        [Fact]
        public void CredentialsAreEqualWhenNameAndPasswordMatch()
        {
            var login = new LoginCredentials("trader", "secret");
            Assert.True(login == new LoginCredentials("trader", "secret"));
            Assert.True(login != new LoginCredentials("trader", "other"));
            Assert.False(login.Equals(new LoginCredentials("Trader", "secret")));
            Assert.True(new LoginCredentials("trader", null) == new LoginCredentials("trader", null));
            Assert.False(login == null);
            Assert.True((LoginCredentials)null == null);
        }

        [Fact]
        public void PricesWithTheSameNumberAreOneSetKeyWhateverTheirFormat()
        {
            var prices = new System.Collections.Generic.HashSet<FormattedPrice> { new FormattedPrice(1.25m, "{0:F2}") };
            Assert.Contains(new FormattedPrice(1.25m, "{0:F4}", true), prices);
        }
    }
}
