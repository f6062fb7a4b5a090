/*
 * Declares a progress dialog whose range, status text, progress value, step counts and cancel and
 * completion callbacks are set-only properties, with Start and Stop to drive it.
 */
using System;
using GarsaVik.Client.LayoutControls.Common;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалоговое окно хода выполнения
    /// </summary>
    public interface IProgressDialog : IDialog, IResultable, IDialogBase
    {
        int Minimum { set; }

        int Maximum { set; }

        string StatusText { set; }

        double Progress { set; }

        int? CurrentStep { set; }

        int? TotalSteps { set; }

        Action CancelAction { set; }

        Action CompletedAction { set; }

        void Start();

        void Stop();
    }
}
