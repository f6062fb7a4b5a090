using Common.UI;
using GarsaVik.Model.Client.Login.Enums;
using NLog;

namespace GarsaVik.Client.UIX.States.Views
{
    /// <summary>
    /// A question put to the user in Common.UI's message dialog, with the cancel button shown, as
    /// the main window asks before a copy closes. OpenQueue gives the dialog's answer: true for OK.
    /// </summary>
    internal sealed class ReportArgsModel
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        private readonly string _message;

        private readonly MessageType _messageType;

        private readonly bool _writeLog;

        private bool? _answer;

        private bool _answered;

        public ReportArgsModel(string message, MessageType messageType, bool writeLog)
        {
            _message = message;
            _messageType = messageType;
            _writeLog = writeLog;
        }

        /// <summary>
        /// The name of the control that asks; the log names it with the question.
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// False keeps the first answer, so that a second OpenQueue returns it without asking
        /// again; true asks each time.
        /// </summary>
        public bool ClearCache { get; set; }

        public bool? OpenQueue()
        {
            if (_answered && !ClearCache)
            {
                return _answer;
            }

            PaneSetClientScope dialog = SolutionOptionsClientScope.ClearSymbol(_message, _messageType, _writeLog);
            dialog.DetachActivity = true;

            Logger.Debug("{0}: {1}", Sender, _message);
            _answer = ((ActivityResolverClientScope)dialog).OpenQueue();
            _answered = true;

            return _answer;
        }
    }
}
