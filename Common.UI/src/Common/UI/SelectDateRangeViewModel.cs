/*
 * A view model for choosing a date range. From and To hold the chosen dates, and EnabledFrom and
 * EnabledTo hold optional bounds. MinimalDate is computed on each read from a value fetched
 * through ControlOptionsClientScope. Each setter of From or To raises two change notifications.
 * The second name argument, FreeDatabase(25519), is the same in both setters, so whatever listens
 * for that name refreshes on either change.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.UI
{
    internal sealed class SelectDateRangeViewModel : INotifyPropertyChanged
    {
        private DateTime from;
        private DateTime to;
        /// <summary>
        /// The EnabledFrom and EnabledTo setters raise no notification, so a value assigned after
        /// the view has bound is not picked up by the binding.
        /// </summary>
        private DateTime? enabledFrom;
        private DateTime? enabledTo;

        public DateTime? EnabledFrom
        {
            get { return enabledFrom; }
            set { enabledFrom = value; }
        }

        public DateTime? EnabledTo
        {
            get { return enabledTo; }
            set { enabledTo = value; }
        }

        public DateTime MinimalDate
        {
            get { return QueueProviderFunctionType.FreeDatabase(ControlOptionsClientScope.FreeDatabase(25498)); }
        }

        public DateTime From
        {
            get { return from; }
            set
            {
                from = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(105));
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(25519));
            }
        }

        public DateTime To
        {
            get { return to; }
            set
            {
                to = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(114));
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(25519));
            }
        }

        /// <summary>
        /// Has no backing field and is recomputed on each read from From and To, so the view sees a
        /// new value only through the notifications that those two setters raise.
        /// </summary>
        public bool IsApplyButtonEnabled
        {
            get { return NetworkListFunctionType.FreeDatabase(From, To); }
        }

        public void ResetRange()
        {
            // The value from XmlFileEventArgsFunctionType is passed by ref with -3 to derive From,
            // and To is read fresh from the same source. Both go through the setters, so a reset
            // raises four notifications.
            DateTime value = XmlFileEventArgsFunctionType.FreeDatabase();
            From = ActivityContextFunctionType.FreeDatabase(ref value, -3);
            To = XmlFileEventArgsFunctionType.FreeDatabase();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copying the delegate to a local makes the null check and the invocation use the same
            // delegate, even if a subscriber detaches in between.
            var handler = PropertyChanged;
            if (handler != null)
                StreamTokenClientScope.FreeDatabase(handler, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
        }
    }
}
