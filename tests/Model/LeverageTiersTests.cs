using System;
using Model;
using Xunit;

namespace Tests.TradeModel
{
    public class LeverageTiersTests
    {
        private sealed class AccountType : TradeAccountTypeBase
        {
            public AccountType(MultiStageLeverage[] weekday, MultiStageLeverage[] holiday) : base(Guid.NewGuid())
            {
                MultiStageLeverageForWeekDay = weekday;
                MultiStageLeverageForHoliday = holiday;
            }

            public override TimeSpan FridayMarginTime { get { return TimeSpan.FromHours(21); } }

            public override TimeSpan MondayMarginTime { get { return TimeSpan.FromHours(3); } }
        }

        private static MultiStageLeverage Tier(bool weekday, int leverage, decimal balance)
        {
            return new MultiStageLeverage(weekday, leverage, balance, Guid.Empty);
        }

        private static readonly AccountType Account = new AccountType(
            new[] { Tier(true, 25, 50000m), Tier(true, 100, 1000m), Tier(true, 50, 10000m) },
            new[] { Tier(false, 10, 0m) });

        [Fact]
        public void HighestTierTheBalanceReaches()
        {
            Assert.Equal(50, Account.ExitNode(20000m));
            Assert.Equal(50, Account.ExitNode(10000m));
            Assert.Equal(25, Account.ExitNode(60000m));
            Assert.Null(Account.ExitNode(500m));
            Assert.Equal(10, Account.ReplaceSelection(500m));
            Assert.Null(new AccountType(null, new MultiStageLeverage[0]).ExitNode(1m));
            Assert.Null(new AccountType(null, new MultiStageLeverage[0]).ReplaceSelection(1m));
        }

        [Fact]
        public void WeekendMondayMorningAndFridayNightAreHoliday()
        {
            Assert.True(Account.IsHolidayTime(new DateTime(2024, 6, 8, 12, 0, 0)));   // Saturday
            Assert.True(Account.IsHolidayTime(new DateTime(2024, 6, 10, 2, 0, 0)));   // Monday 02:00
            Assert.False(Account.IsHolidayTime(new DateTime(2024, 6, 10, 4, 0, 0)));  // Monday 04:00
            Assert.True(Account.IsHolidayTime(new DateTime(2024, 6, 14, 22, 0, 0)));  // Friday 22:00
            Assert.False(Account.IsHolidayTime(new DateTime(2024, 6, 14, 20, 0, 0))); // Friday 20:00
        }

        [Fact]
        public void LeverageIsCappedByTheMaximumOfTheDayKind()
        {
            var wednesday = new DateTime(2024, 6, 12, 12, 0, 0);
            var sunday = new DateTime(2024, 6, 9, 12, 0, 0);
            Assert.Equal(100, Account.GetEffectiveLeverage(100, 200, 5, 10, wednesday));
            Assert.Equal(200, Account.GetEffectiveLeverage(500, 200, 5, 10, wednesday));
            Assert.Equal(200, Account.GetEffectiveLeverage(null, 200, 5, 10, wednesday));
            Assert.Equal(5, Account.GetEffectiveLeverage(100, 200, 5, 10, sunday));
            Assert.Equal(10, Account.GetEffectiveLeverage(100, 200, null, 10, sunday));
        }
    }
}
