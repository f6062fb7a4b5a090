/*
 * A view model for editing a price signal: it holds the chosen instrument, condition, target
 * Value, notification type and per-channel settings, and exposes their validation through
 * INotifyDataErrorInfo. Choosing a symbol subscribes to its price updates, seeds Value from Ask or
 * Bid depending on the condition, records that market price in _symbolValue and sets Step from the
 * instrument's price scale. Changing Value, condition or type rebuilds the SMS or email text and
 * re-runs the price checks. Errors live in four helper objects, and GetErrors and HasErrors choose
 * among them by SelectedType. OnDispose detaches the symbol handler, and after it the
 * SelectedSymbol setter does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Input;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.Client.Signals;
using Model;

namespace Client.Components
{
    internal sealed class PageHelper : ViewModelBase, INotifyDataErrorInfo
    {
        /// <summary>
        /// Holds the range errors of both SelectedTimeout and SelectedMaximumRepetition; GetErrors
        /// returns them only when SelectedType is Alert.
        /// </summary>
        private readonly NotifyDataErrorInfoHelper _timeoutValidationInfoHelper = new NotifyDataErrorInfoHelper();
        /// <summary>
        /// Holds up to two independent messages under the key "Value": one for a target too close
        /// to the market price and one for a target on the wrong side of it.
        /// </summary>
        private readonly NotifyDataErrorInfoHelper _valueValidationInfoHelper = new NotifyDataErrorInfoHelper();
        private readonly NotifyDataErrorInfoHelper _smsPhoneValidationInfoHelper = new NotifyDataErrorInfoHelper();
        private readonly NotifyDataErrorInfoHelper _emailValidationInfoHelper = new NotifyDataErrorInfoHelper();
        /// <summary>
        /// Read-only after construction and exposed as IsDemo.
        /// </summary>
        private readonly bool _demo;

        private NotificationType _selectedType = NotificationType.Alert;
        private int _selectedMaximumRepetition;
        private int _selectedTimeout;
        private decimal _step;
        private InstrumentVm _selectedSymbol;
        private SignalCondition _selectedConditionType;
        private double _value;
        private string _smsPhone;
        private SoundType _selectedSoundType;
        private string _smsMessage;
        private string _email;
        private string _emailMessage;
        /// <summary>
        /// Stays null until the CancelCommand setter runs, so reading CancelCommand first
        /// dereferences a null field.
        /// </summary>
        private Lazy<ICommand> _cancelCommand;
        /// <summary>
        /// The market reference price for validation, taken from Ask for the two less-than
        /// conditions and from Bid otherwise; it is refreshed by price ticks but is never typed by
        /// the user.
        /// </summary>
        private double _symbolValue;
        private bool _disposed;
        private EventHandler<DataErrorsChangedEventArgs> _errorsChanged;
        private ReadOnlyObservableCollection<SignalCondition> _conditionType;
        private ReadOnlyObservableCollection<NotificationType> _types;
        private ReadOnlyObservableCollection<int> _maximumRepetitions;
        private bool _isEdit;
        private ReadOnlyObservableCollection<InstrumentVm> _instruments;
        private ReadOnlyObservableCollection<int> _timeouts;
        private ReadOnlyObservableCollection<SoundType> _soundTypes;

        #region Constructors

        public PageHelper(ReadOnlyObservableCollection<InstrumentVm> instruments, bool demo)
        {
            _demo = demo;
            Instruments = instruments;
            ConditionTypes =
                new ReadOnlyObservableCollection<SignalCondition>(new ObservableCollection<SignalCondition>(((SignalCondition[]) Enum.GetValues(typeof (SignalCondition))).Cast<SignalCondition>()));

            // Only Alert and Email are offered as choices, although the setters and GetErrors also
            // handle Sms.
            var notificationTypes = new List<NotificationType>();
            notificationTypes.Add(NotificationType.Alert);
            notificationTypes.Add(NotificationType.Email);
            Types = new ReadOnlyObservableCollection<NotificationType>(new ObservableCollection<NotificationType>(notificationTypes));

            SoundTypes = new ReadOnlyObservableCollection<SoundType>(new ObservableCollection<SoundType>(((SoundType[]) Enum.GetValues(typeof (SoundType))).Cast<SoundType>()));

            // All offered repetition counts lie inside the 0 to 28 range that
            // SelectedMaximumRepetition accepts without error.
            var maxRepetitions = new ObservableCollection<int>();
            maxRepetitions.Add(1);
            maxRepetitions.Add(7);
            maxRepetitions.Add(14);
            maxRepetitions.Add(21);
            MaximumRepetitions = new ReadOnlyObservableCollection<int>(maxRepetitions);

            // All offered timeouts lie inside the 0 to 120 range that SelectedTimeout accepts
            // without error.
            var timeouts = new ObservableCollection<int>();
            timeouts.Add(10);
            timeouts.Add(30);
            timeouts.Add(60);
            Timeouts = new ReadOnlyObservableCollection<int>(timeouts);
        }

        #endregion

        #region Regular expression patterns

        private const string EmailRegexValidateRfc0821Pattern = @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*|""(?:[\x01-\x08\x0b\x0c\x0e-\x1f\x21\x23-\x5b\x5d-\x7f]|\\[\x01-\x09\x0b\x0c\x0e-\x7f])*"")@(?:(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?|\[(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?|[a-z0-9-]*[a-z0-9]:(?:[\x01-\x08\x0b\x0c\x0e-\x1f\x21-\x5a\x53-\x7f]|\\[\x01-\x09\x0b\x0c\x0e-\x7f])+)\])\Z";
        private static readonly string InputEmailPattern = EmailRegexValidateRfc0821Pattern;

        #endregion

        #region Properties

        public InstrumentVm SelectedSymbol
        {
            get { return _selectedSymbol; }
            set
            {
                // After OnDispose, the setter ignores new symbols so that no handler is attached
                // to an object that will not be cleaned up again.
                if (_disposed)
                {
                    return;
                }

                // The old symbol is detached before the field is replaced, so its later Ask or Bid
                // ticks no longer overwrite _symbolValue.
                if (_selectedSymbol != null)
                {
                    _selectedSymbol.PropertyChanged -= _selectedSymbol_PropertyChanged;
                }
                _selectedSymbol = value;
                // Setting null leaves Value, Step and _symbolValue as they were for the previous
                // symbol.
                if (_selectedSymbol == null)
                {
                    return;
                }
                _selectedSymbol.PropertyChanged += _selectedSymbol_PropertyChanged;

                // Assigning Value here also runs GenerateMessage and ValidateSymbolValue, but at
                // that point _symbolValue still belongs to the previous symbol.
                if (SelectedConditionType == SignalCondition.PriceLessThen || SelectedConditionType == SignalCondition.PriceLessThenOrEqual)
                {
                    Value = SelectedSymbol.Ask;
                }
                else
                {
                    Value = SelectedSymbol.Bid;
                }

                // Aligns the reference with the freshly seeded Value, then validates again, so the
                // stale check made by the Value setter is replaced.
                _symbolValue = Value;
                OnPropertyChanged("SymbolValue");
                ValidateSymbolValue();
                Step = GetStep(_selectedSymbol.Model);
            }
        }

        public decimal Step
        {
            get { return _step; }
            set
            {
                _step = value;
                OnPropertyChanged("Step");
            }
        }

        public ReadOnlyObservableCollection<SignalCondition> ConditionTypes
        {
            get { return _conditionType; }
            private set { _conditionType = value; }
        }

        public SignalCondition SelectedConditionType
        {
            get { return _selectedConditionType; }
            set
            {
                _selectedConditionType = value;
                GenerateMessage();
                ValidateSymbolValue();
                OnPropertyChanged("SelectedConditionType");
            }
        }

        public ReadOnlyObservableCollection<NotificationType> Types
        {
            get { return _types; }
            private set { _types = value; }
        }

        public NotificationType SelectedType
        {
            get { return _selectedType; }
            set
            {
                _selectedType = value;
                GenerateMessage();
                OnPropertyChanged("ApplyButtonText");
                OnPropertyChanged("SelectedType");
            }
        }

        public ReadOnlyObservableCollection<int> MaximumRepetitions
        {
            get { return _maximumRepetitions; }
            private set { _maximumRepetitions = value; }
        }

        public int SelectedMaximumRepetition
        {
            get { return _selectedMaximumRepetition; }
            set
            {
                _selectedMaximumRepetition = value;
                if (_selectedMaximumRepetition < 0 || _selectedMaximumRepetition > 28)
                {
                    _timeoutValidationInfoHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("SelectedMaximumRepetition"), "Error", null);
                }
                else
                {
                    _timeoutValidationInfoHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName("SelectedMaximumRepetition"));
                }

                // CallerMemberName passes "SelectedMaximumRepetition" as the property name of the
                // event.
                OnErrorsChanged();
                OnPropertyChanged("SelectedMaximumRepetition");
            }
        }

        public double Value
        {
            get { return _value; }
            set
            {
                _value = value;
                GenerateMessage();
                ValidateSymbolValue();
                OnPropertyChanged("Value");
            }
        }

        public ICommand CancelCommand
        {
            get { return _cancelCommand.Value; }
            set
            {
                _cancelCommand = new Lazy<ICommand>(() => value);
                OnPropertyChanged("CancelCommand");
            }
        }

        public bool IsDemo
        {
            get { return _demo; }
        }

        public bool IsEdit
        {
            get { return _isEdit; }
            // Setting this raises no notification, so ApplyButtonText is re-read only on the next
            // SelectedType change or error notification.
            set { _isEdit = value; }
        }

        public bool IsValueValid
        {
            get { return _valueValidationInfoHelper.GetErrors("Value").Cast<object>().Any(); }
        }

        public string ApplyButtonText
        {
            get
            {
                // The label depends only on IsEdit; OnErrorsChanged and SelectedType raise its
                // change notification to refresh it.
                if (!IsEdit)
                {
                    return Resources.Popups_SignalEditor_View_Button_Apply;
                }
                return Resources.Popups_SignalEditor_View_Button_Edit;
            }
        }

        public ReadOnlyObservableCollection<InstrumentVm> Instruments
        {
            get { return _instruments; }
            private set { _instruments = value; }
        }

        public ReadOnlyObservableCollection<int> Timeouts
        {
            get { return _timeouts; }
            private set { _timeouts = value; }
        }

        public int SelectedTimeout
        {
            get { return _selectedTimeout; }
            set
            {
                _selectedTimeout = value;
                if (_selectedTimeout < 0 || _selectedTimeout > 120)
                {
                    _timeoutValidationInfoHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("SelectedTimeout"), "Error", null);
                }
                else
                {
                    _timeoutValidationInfoHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName("SelectedTimeout"));
                }

                OnErrorsChanged();
                OnPropertyChanged("SelectedTimeout");
            }
        }

        public ReadOnlyObservableCollection<SoundType> SoundTypes
        {
            get { return _soundTypes; }
            private set { _soundTypes = value; }
        }

        public SoundType SelectedSoundType
        {
            get { return _selectedSoundType; }
            set
            {
                _selectedSoundType = value;
                OnPropertyChanged("SelectedSoundType");
            }
        }

        public string SmsPhone
        {
            get { return _smsPhone; }
            set
            {
                // A null phone clears the error; any string of digits only, including one with no
                // characters, passes, while "12a" adds an error.
                _smsPhone = value;
                if (_smsPhone != null && !Regex.IsMatch(_smsPhone, @"^[0-9]*$"))
                {
                    _smsPhoneValidationInfoHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("SmsPhone"), "Error", null);
                }
                else
                {
                    _smsPhoneValidationInfoHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName("SmsPhone"));
                }

                OnErrorsChanged();
                OnPropertyChanged("SmsPhone");
            }
        }

        public string SmsMessage
        {
            get { return _smsMessage; }
            set
            {
                _smsMessage = value;
                OnPropertyChanged("SmsMessage");
            }
        }

        public string Email
        {
            get { return _email; }
            set
            {
                // Matching ignores case, so upper-case letters pass the lower-case character
                // classes of the pattern; null clears the error.
                _email = value;
                if (_email != null && !Regex.IsMatch(_email, InputEmailPattern, RegexOptions.IgnoreCase))
                {
                    _emailValidationInfoHelper.AddError(NotifyDataErrorInfoHelper.GetMethodName("Email"), "Error", null);
                }
                else
                {
                    _emailValidationInfoHelper.RemoveErrors(NotifyDataErrorInfoHelper.GetMethodName("Email"));
                }

                OnErrorsChanged();
                OnPropertyChanged("Email");
            }
        }

        public string EmailMessage
        {
            get { return _emailMessage; }
            set
            {
                _emailMessage = value;
                OnPropertyChanged("EmailMessage");
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Builds 10 to the power of minus (PriceScale minus one): with PriceScale 5 the scale byte
        /// is 4 and the step is 0.0001. PriceScale must be between 1 and 29 so that the scale lands
        /// in the 0 to 28 range a decimal allows.
        /// </summary>
        private static decimal GetStep(Instrument instrument)
        {
            return new decimal(1, 0, 0, false, (byte) (instrument.PriceScale - 1));
        }

        /// <summary>
        /// Recomputes both price errors from Value, _symbolValue and Step each time, so adding and
        /// removing them stays consistent whatever triggered the call.
        /// </summary>
        private void ValidateSymbolValue()
        {
            // With Step 0.0001 and market 1.2000, a Value of 1.20005 differs by 0.00005, which is
            // less than Step and adds the closeness error; a Value of 1.2002 removes it.
            if (Math.Abs(Value - _symbolValue) < (double) Step)
            {
                _valueValidationInfoHelper.AddError("Value", "Too close to market price", null);
            }
            else
            {
                _valueValidationInfoHelper.RemoveError("Value", "Too close to market price");
            }

            // For less-than conditions the target must not be above the market: with market
            // 1.2000, a Value of 1.2100 adds the error. For the other conditions a target below
            // the market adds it.
            if (SelectedConditionType == SignalCondition.PriceLessThen || SelectedConditionType == SignalCondition.PriceLessThenOrEqual)
            {
                if (_symbolValue < Value)
                {
                    _valueValidationInfoHelper.AddError("Value", "Error", null);
                }
                else
                {
                    _valueValidationInfoHelper.RemoveError("Value", "Error");
                }
            }
            else
            {
                if (_symbolValue > Value)
                {
                    _valueValidationInfoHelper.AddError("Value", "Error", null);
                }
                else
                {
                    _valueValidationInfoHelper.RemoveError("Value", "Error");
                }
            }

            // The name is passed explicitly because CallerMemberName would otherwise supply
            // "ValidateSymbolValue".
            OnErrorsChanged("Value");
            OnPropertyChanged("IsValueValid");
        }

        private void GenerateMessage()
        {
            // Without a symbol there is no description or price scale to format, so the message
            // fields keep their previous text.
            if (_selectedSymbol == null)
            {
                return;
            }

            // With PriceScale 5 the format is "G5", which prints Value with at most five
            // significant digits.
            var format = string.Format("G{0}", _selectedSymbol.PriceScale);

            // The text is the description, the condition's converted description and the value on
            // one line, followed by the current local time formatted as day, abbreviated month,
            // hours and minutes.
            string message = string.Concat(new[]
                                           {
                                               SelectedSymbol.Description,
                                               " ", //space
                                               EnumDescriptionConverter.Convert(SelectedConditionType),
                                               " ", //space
                                               Value.ToString(format),
                                               Environment.NewLine, //NewLine
                                               DateTime.Now.ToString(@"d MMM HH:mm")
                                           });

            // For Alert neither message property is written.
            if (SelectedType == NotificationType.Sms)
            {
                SmsMessage = message;
            }

            if (SelectedType == NotificationType.Email)
            {
                EmailMessage = message;
            }
        }

        private void _selectedSymbol_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only price ticks matter; the reference is updated silently, and Value and the errors
            // are not re-validated until Value, the condition or the symbol changes.
            if (e.PropertyName == "Ask" || e.PropertyName == "Bid")
            {
                if (SelectedConditionType == SignalCondition.PriceLessThen || SelectedConditionType == SignalCondition.PriceLessThenOrEqual)
                {
                    _symbolValue = SelectedSymbol.Ask;
                }
                else
                {
                    _symbolValue = SelectedSymbol.Bid;
                }
            }
        }

        protected override void OnDispose()
        {
            // The flag is set first so that a SelectedSymbol assignment made during teardown is
            // ignored.
            _disposed = true;
            base.OnDispose();
            if (_selectedSymbol != null)
            {
                _selectedSymbol.PropertyChanged -= _selectedSymbol_PropertyChanged;
            }
            // Replacing the list with an empty delegate drops every subscriber while keeping the
            // field non-null for OnErrorsChanged.
            _errorsChanged = delegate { };
        }

        #endregion

        /// <summary>
        /// Value errors are returned by no branch; they surface only through HasErrors and
        /// IsValueValid. A type outside the three cases yields null.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            switch (SelectedType)
            {
                case NotificationType.Alert:
                    return _timeoutValidationInfoHelper.GetErrors(propertyName);
                case NotificationType.Sms:
                    return _smsPhoneValidationInfoHelper.GetErrors(propertyName);
                case NotificationType.Email:
                    return _emailValidationInfoHelper.GetErrors(propertyName);
            }
            return null;
        }

        public bool HasErrors
        {
            get
            {
                // The value helper is counted for each of the three handled types, so a bad target
                // price blocks Alert, Sms and Email alike; any other type reports no errors.
                switch (SelectedType)
                {
                    case NotificationType.Alert:
                        return _timeoutValidationInfoHelper.HasErrors || _valueValidationInfoHelper.HasErrors;
                    case NotificationType.Sms:
                        return _smsPhoneValidationInfoHelper.HasErrors || _valueValidationInfoHelper.HasErrors;
                    case NotificationType.Email:
                        return _emailValidationInfoHelper.HasErrors || _valueValidationInfoHelper.HasErrors;
                }
                return false;
            }
        }

        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            // Lock-free subscribe: combine with the current list, publish with CompareExchange,
            // and retry with the list it returns if another thread changed the field in between.
            add
            {
                EventHandler<DataErrorsChangedEventArgs> handler = _errorsChanged;
                EventHandler<DataErrorsChangedEventArgs> originalHandler;
                do
                {
                    originalHandler = handler;
                    EventHandler<DataErrorsChangedEventArgs> newHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Combine(originalHandler, value);
                    handler = Interlocked.CompareExchange(ref _errorsChanged, newHandler, originalHandler);
                } while (handler != originalHandler);
            }
            // Same retry loop as add, removing the handler from whatever list is current at the
            // moment of the exchange.
            remove
            {
                EventHandler<DataErrorsChangedEventArgs> handler = _errorsChanged;
                EventHandler<DataErrorsChangedEventArgs> originalHandler;
                do
                {
                    originalHandler = handler;
                    EventHandler<DataErrorsChangedEventArgs> newHandler = (EventHandler<DataErrorsChangedEventArgs>) Delegate.Remove(originalHandler, value);
                    handler = Interlocked.CompareExchange(ref _errorsChanged, newHandler, originalHandler);
                } while (handler != originalHandler);
            }
        }

        /// <summary>
        /// Property setters rely on CallerMemberName to pass their own name; ValidateSymbolValue
        /// passes "Value" explicitly.
        /// </summary>
        public void OnErrorsChanged([CallerMemberName] string propertyName = null)
        {
            EventHandler<DataErrorsChangedEventArgs> handler = _errorsChanged;
            // When no handler is attached, the ApplyButtonText notification is skipped as well,
            // since it is raised only inside this branch.
            if (handler != null)
            {
                handler(this, new DataErrorsChangedEventArgs(propertyName));
                OnPropertyChanged("ApplyButtonText");
            }
        }
    }
}
