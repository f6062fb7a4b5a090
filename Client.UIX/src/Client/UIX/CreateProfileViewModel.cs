/*
 * Holds a profile name being entered and reports whether it is valid through INotifyDataErrorInfo.
 * Each assignment to Title checks the text, records or clears an error in one shared
 * NotifyDataErrorInfoHelper, and then raises ErrorsChanged and PropertyChanged. GetErrors and
 * HasErrors read back from that same helper, so the view sees whatever the last Title assignment
 * left there. Profile and IsEdit are plain stored values that go together and raise no
 * notifications.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.AdditionsToChart;

namespace Client.UIX
{
    sealed class CreateProfileViewModel : ViewModelBase, INotifyDataErrorInfo
    {
        private string _Title;

        /// <summary>
        /// Title writes to this single error store, and GetErrors and HasErrors read from it.
        /// </summary>
        private readonly NotifyDataErrorInfoHelper _NotifyDataErrorInfo = new NotifyDataErrorInfoHelper();
        private Profile _Profile;
        private bool _IsEdit;

        public CreateProfileViewModel()
        {
        }

        /// <summary>Наименование</summary>
        public string Title
        {
            get { return _Title; }
            set
            {
                _Title = value;
                // Whitespace-only text counts as empty: "  " trims to "" and gets an error, while
                // " x " clears it. A null value is stored first and then makes Count() throw.
                if (_Title.Count() == 0 || _Title.Trim().Count() == 0)
                {
                    _NotifyDataErrorInfo.AddError(NotifyDataErrorInfoHelper.GetMethodName(@"Title"), @"String is empty or blank", null);
                }
                else
                {
                    _NotifyDataErrorInfo.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName(@"Title"));
                }

                // The error store is updated before any notification, so handlers that call
                // GetErrors see the new state.
                RaiseErrorsChanged(@"Title");
                OnPropertyChanged(@"Title");
            }
        }

        /// <summary>
        /// Профиль - работает в паре с IsEdit
        /// </summary>
        public Profile Profile
        {
            get { return _Profile; }
            set { _Profile = value; }
        }

        public IEnumerable GetErrors(string propertyName)
        {
            return _NotifyDataErrorInfo.GetErrors(propertyName);
        }

        public bool HasErrors
        {
            get { return _NotifyDataErrorInfo.HasErrors; }
        }

        /// <summary>
        /// Состояние viewModel - новый профиль или редактирование существующего
        /// </summary>
        public bool IsEdit
        {
            get { return _IsEdit; }
            // Neither IsEdit nor Profile raises PropertyChanged, so a bound view is not told when
            // they change.
            set { _IsEdit = value; }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        public void RaiseErrorsChanged([CallerMemberName]string propertyName = null)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = ErrorsChanged;
            // HasErrors is announced only when ErrorsChanged has subscribers.
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
                OnPropertyChanged(@"HasErrors");
            }
        }
    }
}
