/*
 * View model for a message window. The constructor sets the title, the main button text and
 * whether a second button is shown, based on the message type. Every property except UpText raises
 * PropertyChanged when set, so a bound view picks up the constructor's changes. Two commands are
 * built lazily and cached: one shuts down the whole application, the other closes the window it
 * receives as its parameter.
 */
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using SendReport.Annotations;
using SendReport.Resources;

namespace SendReport
{
    public class InformationWindowViewModel : INotifyPropertyChanged
    {
        #region fields

        private ICommand _closeAppCommand;
        private ICommand _continueCommand;
        private ICommand _closeWindowCommand;

        private bool _isError;
        private string _titleText;
        private string _buttonText;
        private string _additionalbuttonText;
        /// <summary>
        /// Starts collapsed, so the second button stays hidden unless the constructor handles a
        /// Warning, or an Error with isNeedToCloseWindow set.
        /// </summary>
        private Visibility _additionalButtonVisibility = Visibility.Collapsed;
        private MessageTypeEnum _messageType;

        #endregion

        #region Private properties

        /// <summary>
        /// Set only in the constructor and raises no PropertyChanged, so a later change would not
        /// reach a bound view.
        /// </summary>
        public string UpText { get; private set; }

        /// <summary>
        /// Свойство-заголовок окна сообщения
        /// </summary>
        public string TitleText
        {
            get
            {
                return _titleText;
            }
            private set
            {
                _titleText = value;
                OnPropertyChanged("TitleText");
            }
        }

        /// <summary>
        /// Свойство текста кнопки OK
        /// </summary>
        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            private set
            {
                _buttonText = value;
                OnPropertyChanged("ButtonText");
            }
        }

        /// <summary>
        /// Свойство текста дополнительной кнопки
        /// </summary>
        public string AdditionalButtonText
        {
            get
            {
                return _additionalbuttonText;
            }
            private set
            {
                _additionalbuttonText = value;
                OnPropertyChanged("AdditionalButtonText");
            }
        }
        /// <summary>
        /// Свойство видимости дополнительной кнопки
        /// </summary>
        public Visibility AdditionalButtonVisibility
        {
            get
            {
                return _additionalButtonVisibility;
            }
            set
            {
                _additionalButtonVisibility = value;
                OnPropertyChanged("AdditionalButtonVisibility");
            }
        }

        /// <summary>
        /// Признак, что сообщение об ошибке
        /// </summary>
        public bool IsError
        {
            get
            {
                return _isError;
            }
            private set
            {
                _isError = value;
                OnPropertyChanged("IsError");
            }
        }

        /// <summary>
        /// Перечисление типов сообщений
        /// </summary>
        public enum MessageTypeEnum
        {
            Info,
            Warning,
            Error
        }

        /// <summary>
        /// Тип сообщения
        /// </summary>
        public MessageTypeEnum MessageType
        {
            get
            {
                return _messageType;
            }
            private set
            {
                _messageType = value;
                OnPropertyChanged("MessageType");
            }
        }

        public InformationWindowViewModel(MessageTypeEnum msgType, string messageText, bool isNeedToCloseWindow = false)
        {
            // These are defaults. Info overwrites both, while Warning and Error replace only the
            // title. For example, a Warning gets the warning title but keeps Close as the main
            // button text.
            TitleText = Resource.ErrorTitle;
            ButtonText = Resource.Close;
            UpText = messageText;
            MessageType = msgType;

            switch (msgType)
            {
                    case MessageTypeEnum.Info:
                    TitleText = Resource.InformationWindowTitle;
                    ButtonText = Resource.TestConnectionStatus_OK;
                    break;
                case MessageTypeEnum.Error:
                    TitleText = Resource.ErrorTitle;
                    if (isNeedToCloseWindow)
                    {
                        // Reading CloseWindowCommand creates and caches the window-closing
                        // command. Storing it in _closeAppCommand makes the CloseAppCommand getter
                        // return it instead of building the shutdown command, so that command then
                        // expects a Window parameter.
                        _closeAppCommand = CloseWindowCommand;
                        AdditionalButtonVisibility = Visibility.Visible;
                        AdditionalButtonText = Resource.TestConnectionStatus_OK;
                    }
                    break;
                case MessageTypeEnum.Warning:
                    TitleText = Resource.WarningTitle;
                    // Every Warning shows the second button, labelled with the continue text.
                    AdditionalButtonVisibility = Visibility.Visible;
                    AdditionalButtonText = Resource.BtnContinue;
                    break;
            }
        }
        #endregion

        #region Commands
        public void CloseApp()
        {
            // Ends the whole WPF application, not just this window.
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Команда на закрытие формы
        /// </summary>
        public ICommand CloseAppCommand
        {
            get
            {
                // Created on first read and reused afterwards. The parameter is ignored and the
                // command can always execute. The constructor may already have filled the field
                // with the window-closing command.
                return _closeAppCommand ?? (_closeAppCommand = new RelayCommand(param => CloseApp(), () => true));
            }
        }


        /// <summary>
        /// Определяет команду, которая закрывает окно с сообщением.
        /// </summary>
        public ICommand CloseWindowCommand
        {
            get
            {
                // The command parameter must be the Window to close. A parameter of another type
                // throws InvalidCastException when executed, and a null parameter throws
                // NullReferenceException.
                return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(param => ((Window)param).Close(), () => true));
            }
        }
        #endregion
        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local keeps the null check and the call on the same
            // handler list, even if a subscriber detaches in between. The setters pass names
            // explicitly, so the CallerMemberName default is not used by them.
            var handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
