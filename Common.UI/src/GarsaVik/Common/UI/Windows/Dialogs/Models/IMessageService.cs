using GarsaVik.Model.Client.DataIO;

namespace GarsaVik.Common.UI.Windows.Dialogs.Models
{
    /// <summary>
    /// Journal that the message dialogs write to (imported by DialogFactory, called LogModel by
    /// MessageDialog).
    /// </summary>
    public interface IMessageService
    {
        void WriteLog(LogMessage message);
    }
}
