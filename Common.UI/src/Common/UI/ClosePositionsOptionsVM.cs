/*
 * Holds three close-option checkboxes, all checked at first, and keeps a validation error while
 * none of them is checked. Each setter ignores unchanged values, raises a change notification and
 * then re-runs the validation.
 */
namespace Common.UI
{
    internal sealed class ClosePositionsOptionsVM : BaseModalWindowVM
    {
        private bool isMarketProfitable = true;
        private bool isMarketUnprofitable = true;
        private bool isPending = true;

        public bool IsMarketProfitable
        {
            get { return isMarketProfitable; }
            set
            {
                if (value == isMarketProfitable)
                    return;

                isMarketProfitable = value;
                NotifyOfPropertyChange(nameof(IsMarketProfitable));
                ValidateOptions();
            }
        }
        public bool IsMarketUnprofitable
        {
            get { return isMarketUnprofitable; }
            set
            {
                if (value == isMarketUnprofitable)
                    return;

                isMarketUnprofitable = value;
                NotifyOfPropertyChange(nameof(IsMarketUnprofitable));
                ValidateOptions();
            }
        }
        public bool IsPending
        {
            get { return isPending; }
            set
            {
                if (value == isPending)
                    return;

                isPending = value;
                NotifyOfPropertyChange(nameof(IsPending));
                ValidateOptions();
            }
        }

        /// <summary>
        /// The error is always filed under IsPending, whichever box was cleared last, and the
        /// errors-changed event fires on every run, even when the state did not change.
        /// </summary>
        private void ValidateOptions()
        {
            if (IsMarketProfitable || IsMarketUnprofitable || IsPending)
                errors.RemoveError("99", nameof(IsPending));
            else
                errors.AddError("99", nameof(IsPending), null);

            RaiseErrorsChanged("99");
        }
    }
}
