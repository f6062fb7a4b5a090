using System;
using Common.UI;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Model.Client.Trade;
using Xunit;

namespace Tests.CommonUI
{
    /// <summary>
    /// The warning shown before positions are closed: which kinds were asked for, which of them the
    /// account has, and whether closing may go ahead.
    /// </summary>
    public class ClosePositionsConfirmationTests
    {
        private static object Confirmation(PositionCloseFilter asked, PositionCloseFilter present)
        {
            var type = typeof(DialogFactory).Assembly.GetType("Common.UI.ClosePositionsConfirmationVM");
            return Activator.CreateInstance(type, asked, present);
        }

        private static T Get<T>(object model, string name)
        {
            return (T)model.GetType().GetProperty(name).GetValue(model);
        }

        [Fact]
        public void EveryAskedKindPresentClosesWithoutWarning()
        {
            var all = PositionCloseFilter.AccountProfitable | PositionCloseFilter.AccountUnprofitable | PositionCloseFilter.Pending;
            var model = Confirmation(all, all);

            Assert.True(Get<bool>(model, "CanClose"));
            Assert.False(Get<bool>(model, "ShowWarning"));
            Assert.True(Get<bool>(model, "ShowCanTakeTime"));
            Assert.Equal(string.Format(Resources.Dialogs_ClosePositionsConfirmation_Message_AreYouSure, Resources.Dialogs_ClosePositionsConfirmation_Message_All),
                Get<string>(model, "SuccessMessage"));

            var some = Confirmation(PositionCloseFilter.Pending, PositionCloseFilter.Pending);
            Assert.Equal(string.Format(Resources.Dialogs_ClosePositionsConfirmation_Message_AreYouSure, Resources.Dialogs_ClosePositionsConfirmation_Message_Selected),
                Get<string>(some, "SuccessMessage"));
        }

        [Fact]
        public void AMissingKindWarnsAndClosesOnlyWhenAnotherAskedKindIsPresent()
        {
            var model = Confirmation(PositionCloseFilter.AccountProfitable | PositionCloseFilter.Pending, PositionCloseFilter.Pending);

            Assert.True(Get<bool>(model, "ShowWarning"));
            Assert.True(Get<bool>(model, "CanClose"));
            Assert.True(Get<bool>(model, "ShowCanTakeTimeWithBorder"));
            Assert.Contains(Resources.Dialogs_ClosePositionsOptions_Option_MarketProfitable, Get<string>(model, "WarnMessage"));
            Assert.DoesNotContain(Resources.Dialogs_ClosePositionsOptions_Option_Pending, Get<string>(model, "WarnMessage"));
            Assert.Contains(Resources.Dialogs_ClosePositionsOptions_Option_Pending, Get<string>(model, "SuccessMessage"));

            var nothing = Confirmation(PositionCloseFilter.Pending, PositionCloseFilter.None);
            Assert.True(Get<bool>(nothing, "ShowWarning"));
            Assert.False(Get<bool>(nothing, "CanClose"));
        }
    }
}
