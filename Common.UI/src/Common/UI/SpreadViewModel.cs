/*
 * Modal settings model for a spread value and one of three modes: dynamic, real or fixed.
 * Selecting a mode clears the other two through their setters, and each change raises a CanApply
 * notice. Spread is checked against the range 0 to 1000 through the base class's Validator.
 * CanApply requires no Spread error unless real mode is chosen.
 */
namespace Common.UI
{
    #region Usings

    using ResourcesLocalization = GarsaVik.Common.UI.ResourcesLocalization;

    #endregion

    internal sealed class SpreadViewModel : BaseModalWindowVM
    {
        private int spread;
        private bool isDynamic;
        private bool isReal;
        private bool isFixed;
        
        /// <summary>
        /// Spread starts at 0, which is in range; setting Spread to 0 then returns early without
        /// validating.
        /// </summary>
        public SpreadViewModel()
        { 
            // The standard separator is fixed
            IsFixed = true;
        }

        public int Spread
        {
            get { return spread; }
            set
            {
                if (value == spread)
                    return;
                spread = value;
                OnPropertyChanged();

                // Checks the standard separator if selected
                // Standard 0, the user 0
                if (spread == 0)
                {
                    // Example: with IsDynamic true, changing Spread from 5 to 0 leaves IsFixed
                    // true and IsDynamic false.
                    if (IsDynamic)
                        IsFixed = true;
                }

                // Validation
                var error = ResourcesLocalization.Resources.Validation_OutOfRange;
                // Bounds are inclusive: 0 and 1000 pass, while -1 and 1001 add the error.
                if (spread < 0 || spread > 1000)
                    Validator.AddError("Spread", error, "Spread");
                else
                    Validator.RemoveError("Spread", error);
                OnErrorsChanged("Spread");
                OnPropertyChanged("CanApply"); // updates CanApply
            }
        }

        public bool IsDynamic
        {
            get { return isDynamic; }
            set
            {
                if (value == isDynamic)
                    return;
                isDynamic = value;
                // Clearing a mode selects no other, so all three can end up false, which makes
                // CanApply false.
                if (isDynamic)
                {
                    IsReal = false;
                    IsFixed = false;
                }
                OnPropertyChanged();
                OnPropertyChanged("CanApply"); // updates CanApply
            }
        }

        public bool IsReal
        {
            get { return isReal; }
            set
            {
                if (value == isReal)
                    return;
                isReal = value;
                if (isReal)
                {
                    IsDynamic = false;
                    IsFixed = false;
                }
                OnPropertyChanged();
                OnPropertyChanged("CanApply"); // updates CanApply
            }
        }

        public bool IsFixed
        {
            get { return isFixed; }
            set
            {
                if (value == isFixed)
                    return;
                // The field is set before the other modes are cleared, so their nested notices are
                // raised before this one's.
                isFixed = value;
                if (isFixed)
                {
                    IsDynamic = false;
                    IsReal = false;
                }
                OnPropertyChanged();
                OnPropertyChanged("CanApply"); // updates CanApply
            }
        }

        public bool CanApply
        {
            get
            {
                // In real mode a Spread error does not block applying.
                return
                    (
                        (IsDynamic && !Validator.GroupHasErrors("Spread")) ||
                        IsReal ||
                        (IsFixed && !Validator.GroupHasErrors("Spread"))
                    );
            }
        }
    }
}
