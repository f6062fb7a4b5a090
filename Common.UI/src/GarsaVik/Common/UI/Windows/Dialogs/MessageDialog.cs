/*
 * Shows a message in a dialog whose scrollable content is a vertical stack of main text, optional
 * secondary text, a separator and optional bottom text. The private constructor builds that stack
 * and hands it to the view model; both public constructors chain to it first, so the text blocks
 * exist before Message or MessageType is assigned. The text properties write straight into the
 * text blocks, toggling their visibility, while button, check box and type properties forward to
 * the view model. Ctrl+C copies the main text. Just before showing, PrepareToShow fills an unset
 * title from the message type and writes a log entry when a log model was given.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Common.UI;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Common.UI.Stylers.ControlOptions;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Common.UI.Windows.Views;
using GarsaVik.Model.Client.DataIO;

namespace GarsaVik.Common.UI.Windows.Dialogs
{
    /// <summary>
    /// Диалоговое окно с текстовым сообщением
    /// </summary>
    internal sealed class MessageDialog : BaseDialog<BaseInfoViewModel, BaseInfoView>, IMessageDialog, IDialog, IResultable, IDialogBase
    {
        /// <summary>
        /// Журнал
        /// </summary>
        private readonly LogModel logModel;

        /// <summary>
        /// Первостепенный текст
        /// </summary>
        private readonly TextBlock _tb;

        /// <summary>
        /// Второстепенный текст
        /// </summary>
        private readonly TextBlock _tbSecondary;

        /// <summary>
        /// Разделитель первостепенного и второстепенного текста, нижнего текста
        /// </summary>
        private readonly Separator _separator;

        /// <summary>
        /// Нижний текст
        /// </summary>
        private readonly TextBlock _tbBottomText;

        #region ICommand
        /// <summary>
        /// Скопировать основной текст в буфер обмена
        /// </summary>
        private readonly ICommand copyCommand;
        #endregion

        #region Переменные
        /// <summary>
        /// Выводить информацию в журнал
        /// </summary>
        private bool isWriteLog;
        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        private MessageDialog()
            : base()
        {
            // The main text wraps and takes its style from application resources; WPF's
            // FindResource throws if the key is not found, so construction fails without that
            // resource.
            _tb = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Style = (Style) Application.Current.FindResource(ControlOptionsClientScope.FreeDatabase(19992))
            };
            // The separator starts collapsed; only the BottomMessage setter shows it, together
            // with the bottom text.
            _separator = new Separator
            {
                Visibility = Visibility.Collapsed
            };
            // The secondary text starts collapsed with a 15-unit top gap; the SecondaryMessage
            // setter makes it visible only for non-blank text.
            _tbSecondary = new TextBlock
            {
                Margin = new Thickness(0.0, 15.0, 0.0, 0.0),
                TextWrapping = TextWrapping.Wrap,
                Style = (Style) Application.Current.FindResource(ControlOptionsClientScope.FreeDatabase(26886)),
                Visibility = Visibility.Collapsed
            };
            // The bottom text uses the same style as the secondary text and also starts collapsed
            // until BottomMessage is given non-blank text.
            _tbBottomText = new TextBlock
            {
                TextWrapping = TextWrapping.Wrap,
                Style = (Style) Application.Current.FindResource(ControlOptionsClientScope.FreeDatabase(26886)),
                Visibility = Visibility.Collapsed
            };
            // Horizontal scrolling is disabled, so only vertical scrolling is offered for long
            // messages.
            ScrollBox scrollBox = new ScrollBox
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Disabled
            };
            // The order of insertion is the display order from top to bottom: main, secondary,
            // separator, bottom.
            StackPanel stackPanel = new StackPanel();
                stackPanel.Children.Add(_tb);
                stackPanel.Children.Add(_tbSecondary);
                stackPanel.Children.Add(_separator);
                stackPanel.Children.Add(_tbBottomText);
                scrollBox.Content = stackPanel;

            // The command runs CopyToClipboard; null is passed as the second RelayCommand
            // argument.
            this.copyCommand = new RelayCommand(this.CopyToClipboard, null);

            // Ctrl+C pressed anywhere in the dialog runs the copy command, which copies only the
            // main text, never the secondary or bottom text.
            this.InputBindings.Add(new InputBinding(this.copyCommand,
                                       new KeyGesture(Key.C, ModifierKeys.Control)));

            // Assigned here in the private constructor so every public constructor ends up with
            // the same content.
            ViewModel.Content = scrollBox;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MessageDialog(string message, GarsaVik.Model.Client.Login.Enums.MessageType messageType, LogModel logModel, bool @lock = false) : this()
        {
            // logModel may be null; PrepareToShow then skips writing the log entry.
            this.logModel = logModel;
            // The @lock argument, false by default, is stored as isWriteLog and later passed into
            // the LogMessage written in PrepareToShow.
            this.isWriteLog = @lock;

            // Safe to set here because this() has already created _tb; the type also drives the
            // title chosen in PrepareToShow.
            this.Message = message;
            this.MessageType = messageType;
        }

        /// <summary>
        /// Конструктор
        /// </summary>
        public MessageDialog(CommonMessage message, LogModel logModel) : this()
        {
            // This constructor never sets isWriteLog, so any log entry it leads to carries false.
            this.logModel = logModel;

            // Each of the four listed values sets a localized text and the Error type; any other
            // value leaves Message and MessageType as the private constructor left them.
            switch (message)
            {
                    case CommonMessage.DirectoryCreateError:
                        this.Message = Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Messages_CreateDirectoryError;
                        this.MessageType = GarsaVik.Model.Client.Login.Enums.MessageType.Error;
                        break;

                    case CommonMessage.FileCreateError:
                        this.Message = Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Messages_CreateFileError;
                        this.MessageType = GarsaVik.Model.Client.Login.Enums.MessageType.Error;
                        break;

                    case CommonMessage.FileDeleteError:
                        this.Message = Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Messages_DeleteFileError;
                        this.MessageType = GarsaVik.Model.Client.Login.Enums.MessageType.Error;
                        break;

                    case CommonMessage.FileOpenError:
                        this.Message = Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Messages_OpenFileError;
                        this.MessageType = GarsaVik.Model.Client.Login.Enums.MessageType.Error;
                        break;
            }

        }
        #region Свойства
        /// <summary>
        /// Основной текст
        /// </summary>
        public string Message
        {
            get
            {
                // No separate field backs Message: the text block's Text is the only storage, so
                // reading returns whatever was last shown.
                return this._tb.Text;
            }
            set
            {
                this._tb.Text = value;
            }
        }

        /// <summary>
        /// Дополнительный текст
        /// </summary>
        public string SecondaryMessage
        {
            get
            {
                return this._tbSecondary.Text;
            }
            set {
                // Setting the text also decides visibility: null, "" or "   " collapse the block,
                // while "Details" makes it visible.
                this._tbSecondary.Text = value;
                this._tbSecondary.Visibility = !String.IsNullOrWhiteSpace(this._tbSecondary.Text) ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Текст снизу
        /// </summary>
        public string BottomMessage
        {
            get
            {
                return this._tbBottomText.Text;
            }
            set
            {
                this._tbBottomText.Text = value;

                // Blank text collapses the bottom block, any other text shows it, by the same test
                // as SecondaryMessage.
                this._tbBottomText.Visibility = String.IsNullOrWhiteSpace(this._tbBottomText.Text)
                                                    ? Visibility.Collapsed
                                                    : Visibility.Visible;

                // The separator mirrors the bottom text, so it appears only when bottom text is
                // shown, even if the secondary text is empty.
                this._separator.Visibility = this._tbBottomText.Visibility;
            }
        }

        /// <summary>
        /// Тип сообщения
        /// </summary>
        public GarsaVik.Model.Client.Login.Enums.MessageType MessageType
        {
            get
            {
                // The type lives in the view model's Type, and PrepareToShow reads it back to pick
                // a title.
                return this.ViewModel.Type;
            }
            set
            {
                this.ViewModel.Type = value;
            }
        }

        /// <summary>
        /// Текст кнопки OK
        /// </summary>
        public string OkButtonText
        {
            // Button texts are kept only in the view model, which the dialog view binds to.
            get { return this.ViewModel.OkBtnText; }
            set { this.ViewModel.OkBtnText = value; }
        }

        /// <summary>
        /// Текст кнопки Cancel
        /// </summary>
        public string CancelButtonText
        {
            get { return this.ViewModel.CancelBtnText; }
            set { this.ViewModel.CancelBtnText = value; }
        }

        /// <summary>
        /// Признак доступности кнопки Cancel
        /// </summary>
        public bool IsCancelButtonEnabled
        {
            get
            {
                // Read and written through the view model's CancelBtnIsEnabled.
                return this.ViewModel.CancelBtnIsEnabled;
            }
            set
            {
                this.ViewModel.CancelBtnIsEnabled = value;
            }
        }

        /// <summary>
        /// Признак доступности Чек-бокса
        /// </summary>
        public bool HasCheckBox
        {
            get
            {
                // HasCheckBox is stored as the view model's CheckBoxIsEnabled; no separate flag
                // exists.
                return this.ViewModel.CheckBoxIsEnabled;
            }
            set
            {
                this.ViewModel.CheckBoxIsEnabled = value;
            }
        }

        /// <summary>
        /// Текст Чек-бокса
        /// </summary>
        public object CheckBoxContent
        {
            get
            {
                // The content is an object, so callers may pass text or any other content the view
                // can display.
                return this.ViewModel.CheckBoxContent;
            }
            set
            {
                this.ViewModel.CheckBoxContent = value;
            }
        }

        /// <summary>
        /// Показывать окно всегда
        /// </summary>
        public bool ShowDialogAlways { get; set; }

        /// <summary>
        /// Чек-бокс нажат
        /// </summary>
        public bool IsCheckBoxChecked
        {
            get
            {
                // The checked state is kept in the view model, so reading it returns the view
                // model's current CheckBoxIsChecked value.
                return this.ViewModel.CheckBoxIsChecked;
            }
            set
            {
                this.ViewModel.CheckBoxIsChecked = value;
            }
        }
        #endregion

        #region Приватные методы
        /// <summary>
        /// Скопировать основной текст в буфер обмена
        /// </summary>
        private void CopyToClipboard()
        {
            // Copies only the main text block's current text; the two numeric arguments are passed
            // to the helper as they stand.
            ClipboardHelper.CopyToClipboard(this._tb.Text, 10, 50);
        }
        #endregion

        #region Переопределённые методы
        /// <summary>
        /// Перед показом окна
        /// </summary>
        protected override bool PrepareToShow()
        {
            // A title is derived from the message type only when Title is null, just before the
            // dialog is shown. A caller's title, even an empty one, is kept. Types other than the
            // four listed leave it null.
            if (this.Title == null)
            {
                switch (this.MessageType)
                {
                    case GarsaVik.Model.Client.Login.Enums.MessageType.Warning:
                        this.Title = Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Title_Warning;
                        break;

                    case GarsaVik.Model.Client.Login.Enums.MessageType.Critical:
                        this.Title = Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Title_Critical;
                        break;

                    case GarsaVik.Model.Client.Login.Enums.MessageType.Error:
                        this.Title = Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Title_Error;
                        break;

                    case GarsaVik.Model.Client.Login.Enums.MessageType.Info:
                        this.Title =  Common.UI.ResourcesLocalization.Resources.Dialogs_Common_Title_Info;
                        break;
                }
            }

            if (this.logModel != null)
            {
                // The entry is written when the dialog is shown and carries the message type and
                // the isWriteLog flag.
                this.logModel.WriteLog(new LogMessage(this.MessageType, this.isWriteLog));
            }

            // Title selection and logging happen before the base call and regardless of what it
            // returns; the base result is passed on unchanged.
            return base.PrepareToShow();
        }

        #region PaneSetClientScope (the names part 011 calls)
        /// <summary>
        /// These explicit members only forward to the public properties, so setting JoinAddin or
        /// ResolveDevice also toggles text and separator visibility as the SecondaryMessage and
        /// BottomMessage setters do.
        /// </summary>
        bool PaneSetClientScope.DetachActivity { get { return IsCancelButtonEnabled; } set { IsCancelButtonEnabled = value; } }
        string PaneSetClientScope.ProcessTextFile { get { return OkButtonText; } set { OkButtonText = value; } }
        string PaneSetClientScope.NavigateStore { get { return CancelButtonText; } set { CancelButtonText = value; } }
        string PaneSetClientScope.JoinAddin { get { return SecondaryMessage; } set { SecondaryMessage = value; } }
        string PaneSetClientScope.ResolveDevice { get { return BottomMessage; } set { BottomMessage = value; } }
        #endregion

        #region Реализация IDialog
        /// <summary>
        /// IDialog.Owner reads and writes the dialog's own Owner, so callers of the interface set
        /// the real owning window.
        /// </summary>
        Window IDialog.Owner
        {
            get
            {
                return this.Owner;
            }
            set {
                this.Owner = value;
            }
        }

        object IDialog.Tag
        {
            get
            {
                return this.Tag;
            }
            set {
                this.Tag = value;
            }
        }

        /// <summary>
        /// Subscribers added through IDialog are attached directly to the dialog's own Closed event
        /// and removed from it the same way.
        /// </summary>
        event EventHandler IDialog.Closed
        {
            add
            {
                this.Closed += value;
            }
            remove
            {
                this.Closed -= value;
            }
        }

        /// <summary>
        /// Forwards to the dialog's own Open method.
        /// </summary>
        void IDialog.Open()
        {
            this.Open();
        }
        #endregion
        #endregion
    }
}
