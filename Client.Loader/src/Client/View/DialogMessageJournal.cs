using System.ComponentModel.Composition;
using GarsaVik.Common.UI.Windows.Dialogs.Models;
using GarsaVik.Model.Client.DataIO;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Client.Login.Enums;
using Model.Client;

namespace Client.View
{
    /// <summary>
    /// The journal of the message dialogs (DialogFactory's message service): a message that is to
    /// be written goes into the system log that the logs view shows, an error as an error and any
    /// other type as a notification, with its type.
    /// </summary>
    [Export(typeof(IMessageService))]
    public sealed class DialogMessageJournal : IMessageService
    {
        [Import]
        private ISystemLog SystemLog { get; set; }

        public void WriteLog(LogMessage message)
        {
            if (!message.IsWriteLog)
                return;

            var isError = message.Type == MessageType.Error || message.Type == MessageType.Critical || message.Type == MessageType.Exception;
            SystemLog.Write(isError ? LogEvent.V_304_C_ErrorOccurred : LogEvent.V_305_C_NotificationOccurred, message.Type);
        }
    }
}
