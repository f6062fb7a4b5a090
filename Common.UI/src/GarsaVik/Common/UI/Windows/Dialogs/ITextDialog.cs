using GarsaVik.Client.LayoutControls.Common;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалоговое окно с текстом
    /// </summary>
    public interface ITextDialog : IDialog, IResultable, IDialogBase
    {
        /// <summary>
        /// Both members can be read back, unlike the write-only ones in the input and progress
        /// dialogs.
        /// </summary>
        string Text { get; set; }

        double MaxTextHeight { get; set; }
    }
}
