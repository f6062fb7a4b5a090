using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;

using Client.Chart;
using Common.UI;
using GarsaVik.Client.UIX.SettingsTab;
using GarsaVik.Client.UIX.SettingsTab.AdditionalTab;
using JetBrains.Annotations;

namespace Client.UIX
{
    internal sealed class AdditionalTabViewModel : INotifyPropertyChanged
    {
        [CanBeNull] private string proxyServer;

        private ProxyConnectionType selectedProxyConnectionType;
        [CanBeNull] private string proxyLogin;
        [CanBeNull] private string proxyPassword;
        private bool proxyServerIsEnabled;
        [CanBeNull] private ICommand testCommand;

        [CanBeNull]
        public string ProxyServer
        {
            get { return proxyServer; }
            set
            {
                if (ActionTokenTreeNodeEditor.FreeDatabase(value, proxyServer))
                {
                    return;
                }

                proxyServer = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(4821));
            }
        }

        public ProxyConnectionType SelectedProxyConnectionType
        {
            get { return selectedProxyConnectionType; }
            set
            {
                if (value == selectedProxyConnectionType)
                {
                    return;
                }

                selectedProxyConnectionType = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(4844));
            }
        }

        public ProxyConnectionType[] ProxyConnectionTypes
        {
            get
            {
                return
                    XmlFileEventArgsClientScope.FreeDatabase(
                            ReferenceInvokerTreeNodeEditor.FreeDatabase(typeof(ProxyConnectionType).TypeHandle))
                                               .Cast<ProxyConnectionType>().ToArray();
            }
        }
        [CanBeNull]
        public string ProxyLogin
        {
            get { return proxyLogin; }
            set
            {
                if (ActionTokenTreeNodeEditor.FreeDatabase(value, proxyLogin))
                {
                    return;
                }

                proxyLogin = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(4899));
            }
        }
        [CanBeNull]
        public string ProxyPassword
        {
            get { return proxyPassword; }
            set
            {
                if (ActionTokenTreeNodeEditor.FreeDatabase(value, proxyPassword))
                {
                    return;
                }

                proxyPassword = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(4920));
            }
        }
        public bool ProxyServerIsEnabled
        {
            get { return proxyServerIsEnabled; }
            set
            {
                if (ActivityContextClientScope.FreeDatabase(ref value, proxyServerIsEnabled))
                {
                    return;
                }

                proxyServerIsEnabled = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(4947));
            }
        }
        [CanBeNull]
        public ICommand TestCommand
        {
            get
            {
                ICommand command = testCommand ??
                    (testCommand =
                        new DelegateCommand(OnTest, null));
                return command;
            }
        }

        [CanBeNull] private string indicatorsSavePath;
        [CanBeNull]
        public string IndicatorsSavePath
        {
            get { return indicatorsSavePath; }
            set
            {
                if (ActionTokenTreeNodeEditor.FreeDatabase(value, indicatorsSavePath))
                {
                    return;
                }

                indicatorsSavePath = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(4988));
            }
        }

        [CanBeNull] private string strategiesSavePath;
        [CanBeNull]
        public string StrategiesSavePath
        {
            get { return strategiesSavePath; }
            set
            {
                if (ActionTokenTreeNodeEditor.FreeDatabase(value, strategiesSavePath))
                {
                    return;
                }

                strategiesSavePath = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(5025));
            }
        }

        private bool indicatorsStoredOnServer;
        public bool IndicatorsStoredOnServer
        {
            get { return indicatorsStoredOnServer; }
            set
            {
                if (ActivityContextClientScope.FreeDatabase(ref value, indicatorsStoredOnServer))
                {
                    return;
                }

                indicatorsStoredOnServer = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(5062));
            }
        }
        public bool StrategiesStoredOnServer
        {
            get { return strategiesStoredOnServer; }
            set
            {
                if (ActivityContextClientScope.FreeDatabase(ref value, strategiesStoredOnServer))
                {
                    return;
                }

                strategiesStoredOnServer = value;
                OnPropertyChanged(MemoryTreeTreeNodeEditor.FreeDatabase(5111));
            }
        }

        private bool strategiesStoredOnServer;
        private ICommand applyDefaultCommand;
        private ICommand saveCommand;
        private ICommand cancelCommand;
        [CanBeNull]
        public ICommand ApplyDefaultCommand
        {
            get
            {
                ICommand command = applyDefaultCommand ??
                    (applyDefaultCommand =
                        new DelegateCommand(OnApplyDefault, null));
                return command;
            }
        }
        [CanBeNull]
        public ICommand SaveCommand
        {
            get
            {
                ICommand command = saveCommand ??
                    (saveCommand =
                        new DelegateCommand(OnSave, null));
                return command;
            }
        }
        [CanBeNull]
        public ICommand CancelCommand
        {
            get
            {
                ICommand command = cancelCommand ??
                    (cancelCommand =
                        new DelegateCommand(OnCancel, null));
                return command;
            }
        }

        private void OnTest() { }

        private void OnApplyDefault() { }

        private void OnSave() { }

        private void OnCancel() { }
        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        [global::Client.Chart.NotifyPropertyChangedInvocatorAttribute]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                ClientDictionaryClientScope.FreeDatabase(handler, this,
                    ClientStreamClientScope.FreeDatabase(propertyName));
            }
        }

        #endregion INotifyPropertyChanged
    }
}
