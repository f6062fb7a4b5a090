/*
 * Declares a text input dialog: text, caption, hint, watermark and maximum text height can be read
 * and written, while read-only mode, OK button visibility and cancel button text can only be set.
 */
using GarsaVik.Client.LayoutControls.Common;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалоговое окно ввода текста
    /// </summary>
    public interface ITextInputDialog : IDialog, IResultable, IDialogBase
    {
        double MaxTextHeight { get; set; }

        string Text { get; set; }

        string Caption { get; set; }

        string Hint { get; set; }

        string Watermark { get; set; }

        bool IsReadOnly { set; }

        bool IsOkButtonVisible { set; }

        string CancelButtonText { set; }
    }
}
