/*
 * Holds the state of a progress dialog: four corner texts, a footer, a progress value, a size flag
 * and texts and visibility for the cancel and OK buttons, each raising PropertyChanged when it
 * changes. Changing a corner text recomputes the visibility of its row. IsOkButtonVisible is not
 * derived and stays false until a caller sets it. The constructor gives LeftTopText a formatted
 * wait message, and subscribers are added and removed through a lock-free loop on the
 * propertyChanged field.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.UI
{
    internal sealed class ProgressWithTextViewModel : INotifyPropertyChanged
    {
        private double progressValue;
        private string leftTopText;
        private string rightTopText;
        private string leftBottomText;
        private string rightBottomText;
        private string footerText;
        private bool isTopTextsVisible;
        private bool isBottomTextsVisible;
        private bool isOkButtonVisible;
        private bool isSmall;
        /// <summary>
        /// Backing field for the PropertyChanged event. The add and remove accessors replace it
        /// atomically, and OnPropertyChanged reads it once per call.
        /// </summary>
        private PropertyChangedEventHandler propertyChanged;
        private string cancelBtnText = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Btn_Cancel;
        /// <summary>
        /// Both button texts start from localized resources at creation, so the dialog has labels
        /// before any caller sets them.
        /// </summary>
        private string okBtnText = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Btn_Ok;

        public ProgressWithTextViewModel()
        {
            // Going through the property also runs UpdateTopTextsVisibility, so the top row starts
            // visible whenever the formatted text is non-null.
            LeftTopText = ServerQueueClientScope.FreeDatabase(global::GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Progress_PleaseWait, ControlOptionsClientScope.FreeDatabase(22394));
        }

        public string LeftTopText
        {
            get { return leftTopText; }
            set
            {
                // Returns early when the helper reports true for the new and current text. In that
                // case neither the notification nor the visibility update runs.
                if (TemplateProviderClientScope.FreeDatabase(value, leftTopText)) return;
                leftTopText = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22195));
                UpdateTopTextsVisibility();
            }
        }

        public string RightTopText
        {
            get { return rightTopText; }
            set
            {
                if (TemplateProviderClientScope.FreeDatabase(value, rightTopText)) return;
                rightTopText = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22218));
                UpdateTopTextsVisibility();
            }
        }

        public string LeftBottomText
        {
            get { return leftBottomText; }
            set
            {
                if (TemplateProviderClientScope.FreeDatabase(value, leftBottomText)) return;
                leftBottomText = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22243));
                UpdateBottomTextsVisibility();
            }
        }

        public string RightBottomText
        {
            get { return rightBottomText; }
            set
            {
                if (TemplateProviderClientScope.FreeDatabase(value, rightBottomText)) return;
                rightBottomText = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22272));
                UpdateBottomTextsVisibility();
            }
        }

        public string FooterText
        {
            get { return footerText; }
            set
            {
                if (TemplateProviderClientScope.FreeDatabase(value, footerText)) return;
                footerText = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22401));
                // The footer setter refreshes bottom visibility, but that rule reads only
                // LeftBottomText and RightBottomText. A footer by itself therefore leaves
                // IsBottomTextsVisible unchanged.
                UpdateBottomTextsVisibility();
            }
        }

        public bool IsTopTextsVisible
        {
            get { return isTopTextsVisible; }
            set
            {
                if (VectorListClientScope.FreeDatabase(ref value, isTopTextsVisible)) return;
                isTopTextsVisible = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22303));
            }
        }

        public bool IsBottomTextsVisible
        {
            get { return isBottomTextsVisible; }
            set
            {
                if (VectorListClientScope.FreeDatabase(ref value, isBottomTextsVisible)) return;
                isBottomTextsVisible = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22338));
            }
        }

        public bool IsOkButtonVisible
        {
            get { return isOkButtonVisible; }
            set
            {
                // Set only by callers; no text setter changes it. Like the other flags, it
                // notifies only when the helper does not report true for the new and current
                // value.
                if (VectorListClientScope.FreeDatabase(ref value, isOkButtonVisible)) return;
                isOkButtonVisible = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22422));
            }
        }

        public double ProgressValue
        {
            get { return progressValue; }
            set
            {
                // Every assignment notifies, with no equality check and no range limit applied to
                // the number.
                progressValue = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(21168));
            }
        }

        public bool IsSmall
        {
            get { return isSmall; }
            set
            {
                if (VectorListClientScope.FreeDatabase(ref value, isSmall)) return;
                isSmall = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(22379));
            }
        }

        public string CancelBtnText
        {
            get { return cancelBtnText; }
            set
            {
                if (TemplateProviderClientScope.FreeDatabase(value, cancelBtnText)) return;
                cancelBtnText = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20179));
            }
        }

        public string OkBtnText
        {
            get { return okBtnText; }
            set
            {
                if (TemplateProviderClientScope.FreeDatabase(value, okBtnText)) return;
                okBtnText = value;
                OnPropertyChanged(ControlOptionsClientScope.FreeDatabase(20160));
            }
        }

        private void UpdateTopTextsVisibility()
        {
            // A row is hidden only when both of its texts are null. An empty string keeps the row
            // visible.
            IsTopTextsVisible = LeftTopText != null || RightTopText != null;
        }

        private void UpdateBottomTextsVisibility()
        {
            IsBottomTextsVisible = LeftBottomText != null || RightBottomText != null;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler current = propertyChanged;
                do
                {
                    // Reads the current handler, builds a new one that includes value, and stores
                    // it only if no other thread has changed the field in the meantime. Otherwise
                    // it retries with the handler that CompareExchange returned.
                    handler2 = current;
                    var handler3 = (PropertyChangedEventHandler)XmlFileDictionaryClientScope.FreeDatabase(handler2, value);
                    current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, handler3, handler2);
                } while (!ReferenceEquals(current, handler2));
            }
            remove
            {
                PropertyChangedEventHandler handler2;
                PropertyChangedEventHandler current = propertyChanged;
                do
                {
                    handler2 = current;
                    // Removal uses the same compare-and-retry loop, so concurrent adds and removes
                    // are not lost.
                    var handler3 = (PropertyChangedEventHandler)TemplateSiteClientScope.FreeDatabase(handler2, value);
                    current = System.Threading.Interlocked.CompareExchange(ref propertyChanged, handler3, handler2);
                } while (!ReferenceEquals(current, handler2));
            }
        }

        // Create the OnPropertyChanged method to raise the event
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Reads the field once, so a subscriber removed on another thread after this point
            // still gets this one notification, and the call cannot hit null.
            var handler = propertyChanged;
            if (handler != null)
                StreamTokenClientScope.FreeDatabase(handler, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
        }
    }
}
