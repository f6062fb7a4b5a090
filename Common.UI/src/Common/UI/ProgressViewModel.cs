/*
 * Holds the state of a progress dialog: four corner texts, a progress value, a size flag and the
 * text of the cancel button, each raising PropertyChanged when it changes. Changing a top or
 * bottom text recomputes whether that row is visible, so views bind to IsTopTextsVisible and
 * IsBottomTextsVisible and callers only set texts. The constructor gives LeftTopText a formatted
 * wait message, so the top row starts visible whenever that result is non-null.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Common.UI
{
    internal sealed class ProgressViewModel : INotifyPropertyChanged
    {
        private double progressValue;
        private string leftTopText;
        private string rightTopText;
        private string leftBottomText;
        private string rightBottomText;
        private bool isTopTextsVisible;
        private bool isBottomTextsVisible;
        private bool isSmall;
        /// <summary>
        /// Filled from the localized resource when the object is created, before the constructor
        /// body runs, so it has a value even if no caller sets it.
        /// </summary>
        private string cancelBtnText = GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Btn_Cancel;

        public ProgressViewModel()
        {
            // Setting LeftTopText through its property also runs UpdateTopTextsVisibility, so the
            // visibility flag is correct from the start.
            LeftTopText = ServerQueueClientScope.FreeDatabase(global::GarsaVik.Common.UI.ResourcesLocalization.Resources.Dialogs_Progress_PleaseWait, ControlOptionsClientScope.FreeDatabase(22394));
        }

        public string LeftTopText
        {
            get { return leftTopText; }
            set
            {
                // Returns when the helper reports true for the new and current text, which skips
                // both the notification and the visibility update.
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

        public bool IsTopTextsVisible
        {
            get { return isTopTextsVisible; }
            set
            {
                // The visibility setters are public, but any later change to a text overwrites
                // them with the derived value.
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

        public double ProgressValue
        {
            get { return progressValue; }
            set
            {
                // There is no equality check and no range check, so every assignment notifies,
                // even with the same number.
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

        private void UpdateTopTextsVisibility()
        {
            // Only null hides a row, so an empty string still counts as text and keeps the row
            // visible.
            IsTopTextsVisible = LeftTopText != null || RightTopText != null;
        }

        private void UpdateBottomTextsVisibility()
        {
            IsBottomTextsVisible = LeftBottomText != null || RightBottomText != null;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event
        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copies the event to a local variable so that an unsubscribe on another thread
            // between the null check and the call cannot cause a null call.
            var handler = PropertyChanged;
            if (handler != null)
                StreamTokenClientScope.FreeDatabase(handler, this, DeviceSettingsClientScope.FreeDatabase(propertyName));
        }
    }
}
