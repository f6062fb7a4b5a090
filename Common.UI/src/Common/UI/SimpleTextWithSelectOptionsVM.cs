/*
 * Extends the simple message dialog with a choice of where an indicator is added.
 */
using GarsaVik.Common.UI.Windows.Models;

namespace Common.UI
{
    internal sealed class SimpleTextWithSelectOptionsVM : SimpleTextVM
    {
        /// <summary>
        /// Starts as a new chart; the setter notifies only on an actual change.
        /// </summary>
        private ChooseAddingIndicatorType addingType = ChooseAddingIndicatorType.ToNewChart;

        public SimpleTextWithSelectOptionsVM()
        {
        }


        public ChooseAddingIndicatorType AddingType
        {
            get { return addingType; }
            set
            {
                if (value == addingType)
                    return;
                addingType = value;
                OnPropertyChanged();
            }
        }
    }
}
