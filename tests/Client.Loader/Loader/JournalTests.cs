using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using Client.View;
using Common.UI;
using GarsaVik.Common.UI.Windows.Dialogs.Models;
using GarsaVik.Model.Client.DataIO;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using Model.Client;
using Xunit;

namespace Tests.ClientLoader
{
    /// <summary>The journal of the message dialogs, composed by the MEF host with the dialog factory and the system log.</summary>
    public class JournalTests
    {
        [Fact]
        public void MessagesToWriteGoIntoTheSystemLogAsErrorsOrNotifications()
        {
            var systemLog = new SystemLogService(null, null);
            var container = new CompositionContainer();
            container.ComposeParts(new DialogFactory(), new DialogMessageJournal(), systemLog);
            var journal = container.GetExportedValue<IMessageService>();

            journal.WriteLog(new LogMessage(MessageType.Critical, true));
            journal.WriteLog(new LogMessage(MessageType.Warning, true));
            journal.WriteLog(new LogMessage(MessageType.Error, false));

            Assert.Equal(new[] { LogEvent.V_304_C_ErrorOccurred, LogEvent.V_305_C_NotificationOccurred }, systemLog.Entries.Select(e => e.Code).ToArray());
            Assert.Equal(LogEvent.V_305_C_NotificationOccurred + ": " + MessageType.Warning, systemLog.Entries[1].Message);
        }
    }
}
