/*
 * Serves as the base view model for simple message dialogs: message type, arbitrary content, OK
 * and Cancel captions, a cancel-enable flag and an optional checkbox. Each setter ignores
 * unchanged values and raises PropertyChanged with the property name supplied by CallerMemberName.
 * Subclasses use the protected OnPropertyChanged for their own properties.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Model.Client.Login.Enums;


namespace Common.UI
{
    internal class SimpleTextVM : INotifyPropertyChanged
    {
        private MessageType type;
        /// <summary>
        /// Captions start from the localized defaults and cannot be reset to null.
        /// </summary>
        private string okBtnText = Resources.Dialogs_Common_Btn_Ok;
        private string cancelBtnText = Resources.Dialogs_Common_Btn_Cancel;
        private object content;
        private bool cancelBtnIsEnabled;
        private bool checkBoxIsEnabled;
        private bool checkBoxIsChecked;
        private object checkBoxContent;

        public SimpleTextVM()
        {
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public MessageType Type
        {
            get { return type; }
            set
            {
                if (value == type)
                    return;
                type = value;
                OnPropertyChanged();
            }
        }

        public object Content
        {
            get { return content; }
            set
            {
                // Compares by reference, so a new object equal in value to the current one still
                // raises a notification.
                if (ReferenceEquals(value, content))
                    return;
                content = value;
                OnPropertyChanged();
            }
        }

        public string OkBtnText
        {
            get { return okBtnText; }
            set
            {
                // A null caption is ignored and the previous text stays. Other strings compare by
                // value, so an identical caption raises nothing.
                if (value == null || Equals(value, okBtnText))
                    return;
                okBtnText = value;
                OnPropertyChanged();
            }
        }

        public string CancelBtnText
        {
            get { return cancelBtnText; }
            set
            {
                if (value == null || Equals(value, cancelBtnText))
                    return;
                cancelBtnText = value;
                OnPropertyChanged();
            }
        }

        public bool CancelBtnIsEnabled
        {
            get { return cancelBtnIsEnabled; }
            set
            {
                if (value == cancelBtnIsEnabled)
                    return;
                cancelBtnIsEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool CheckBoxIsEnabled
        {
            get { return checkBoxIsEnabled; }
            set
            {
                if (value == checkBoxIsEnabled)
                    return;
                checkBoxIsEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool CheckBoxIsChecked
        {
            get { return checkBoxIsChecked; }
            set
            {
                if (value == checkBoxIsChecked)
                    return;
                checkBoxIsChecked = value;
                OnPropertyChanged();
            }
        }

        public object CheckBoxContent
        {
            get { return checkBoxContent; }
            set
            {
                if (ReferenceEquals(value, checkBoxContent))
                    return;
                checkBoxContent = value;
                OnPropertyChanged();
            }
        }

        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate first keeps a subscriber that detaches between the null check
            // and the call from causing a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
