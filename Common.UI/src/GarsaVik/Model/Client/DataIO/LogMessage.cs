using GarsaVik.Model.Client.Login.Enums;

namespace GarsaVik.Model.Client.DataIO
{
    /// <summary>
    /// Journal entry written when a message dialog is shown.
    /// </summary>
    public sealed class LogMessage
    {
        public LogMessage(MessageType type, bool isWriteLog)
        {
            Type = type;
            IsWriteLog = isWriteLog;
        }

        public MessageType Type { get; private set; }

        public bool IsWriteLog { get; private set; }
    }
}
