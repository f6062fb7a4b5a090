using Common.UI;
using GarsaVik.Common.UI.Windows.Views;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалог прогресса.
    /// </summary>
    internal sealed class ProgressDialog:
        BaseDialog<ProgressViewModel, ProgressView>,
        ActionProviderClientScope
    {
        /// <summary>
        /// No title is set here. Callers fill in the texts through the properties.
        /// </summary>
        public ProgressDialog()
        {
            WindowSerializerClientScope.ClearSymbol(this, 490);
        }

        #region Поля

        /// <summary>
        /// IsOkButtonVisible is held only in this field. The view model is not updated when it
        /// changes.
        /// </summary>
        private bool isOkButtonVisible;
        #endregion

        #region Свойства

        /// <summary>
        /// Прогресс.
        /// </summary>
        public double BuildDialog
        {
            // Progress is read and written as is, and no range is enforced here.
            get => ViewModel.ProgressValue;
            set => ViewModel.ProgressValue = value;
        }

        /// <summary>
        /// Верхний левый текст.
        /// </summary>
        public string ExitMenu
        {
            // Each corner text is a separate view model property. Null or empty strings pass
            // through unchecked.
            get => ViewModel.LeftTopText;
            set => ViewModel.LeftTopText = value;
        }

        /// <summary>
        /// Верхний правый текст.
        /// </summary>
        public string IncreasePage
        {
            get => ViewModel.RightTopText;
            set => ViewModel.RightTopText = value;
        }

        /// <summary>
        /// Нижний левый текст.
        /// </summary>
        public string QuoteComponent
        {
            get => ViewModel.LeftBottomText;
            set => ViewModel.LeftBottomText = value;
        }

        /// <summary>
        /// Нижний правый текст.
        /// </summary>
        public string PrintToolbox
        {
            get => ViewModel.RightBottomText;
            set => ViewModel.RightBottomText = value;
        }

        /// <summary>
        /// Отображается ли маленькая версия прогресса.
        /// </summary>
        public bool ReplacePciture
        {
            // IsSmall and the cancel button text are write-only, so callers can't read them back
            // here.
            set => ViewModel.IsSmall = value;
        }

        /// <summary>
        /// Видна ли кнопка 'ОК'.
        /// </summary>
        public bool IsOkButtonVisible
        {
            get => isOkButtonVisible;
            set => isOkButtonVisible = value; 
        }

        /// <summary>
        /// Текст кнопки 'Отменить'.
        /// </summary>
        public string NavigateStore
        {
            set => ViewModel.CancelBtnText = value;
        }


        /// <summary>
        /// The footer text. ProgressView has no footer, so it is kept and not shown.
        /// </summary>
        public string ProcessResource { get; set; }

        #endregion
    }
}
