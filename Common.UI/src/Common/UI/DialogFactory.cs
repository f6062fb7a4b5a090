using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using GarsaVik.Client.Localization;
using GarsaVik.Common.UI.ResourcesLocalization;
using GarsaVik.Common.UI.Windows.Dialogs;
using GarsaVik.Common.UI.Windows.Dialogs.Interfaces;
using GarsaVik.Common.UI.Windows.Dialogs.Models;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Login.Enums;

namespace Common.UI
{
    /// <summary>
    /// Класс для доступа к диалоговым окнам.
    /// </summary>
    public sealed class DialogFactory
    {
        /// <summary>
        /// Static so the static factory methods can reach the service that MEF imports into an
        /// instance. Until an instance is composed it is null, and message dialogs receive null.
        /// </summary>
        private static IMessageService _messageService;
        /// <summary>
        /// The public parameterless constructor lets MEF create the instance that receives the
        /// import.
        /// </summary>
        public DialogFactory() { }
        /// <summary>
        /// MEF calls this private setter during composition. Each composed instance overwrites the
        /// shared static field.
        /// </summary>
        [Import]
        private IMessageService MessageService { set { _messageService = value; } }
        /// <summary>
        /// Message dialog.
        /// </summary>
        /// <param name="context">CommonMessage context.</param>
        /// <returns>Message dialog.</returns>
        public static IDialogMessage CreateMessage(CommonMessage context)
        {
            return new MessageDialog(context, _messageService);
        }

        /// <summary>
        /// The names DialogsFactory and DialogService stand for in the dialogs and views.
        /// </summary>
        public static IDialogMessage CreateMessageDialog(CommonMessage context)
        {
            return CreateMessage(context);
        }

        public static IDialogMessage OpenMessageBox(string text, MessageType type, bool autoClosing)
        {
            return CreateMessage(text, type, autoClosing);
        }

        /// <summary>
        /// Сообщение для информирования.
        /// </summary>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="type">Тип сообщения.</param>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogMessage CreateMessage(string text, MessageType type, bool autoClosing = false)
        {
            return new MessageDialog(text, type, _messageService, autoClosing);
        }
        /// <summary>
        /// Sets ShowDialogAlways to false. The plain CreateMessage overloads do not set it.
        /// </summary>
        public static IDialogMessage CreateMarketClosedMessage()
        {
            return new MessageDialog(
                Resources.TradeVm_IpammMarketIsClosed,
                MessageType.Warning,
                _messageService)
            {
                Title = Resources.Dialogs_Common_Title_Warning,
                ShowDialogAlways = false
            };
        }
        /// <summary>
        /// The message text is built from the localized template and futureToken. Like the
        /// market-closed message, this is a warning with ShowDialogAlways off.
        /// </summary>
        public static IDialogMessage CreateInstrumentNotActiveMessage(string futureToken)
        {
            string futureTokenMessage = NetworkInvokerClientScope.FreeDatabase(Resources.InstrumentIsNotActiveDialog, futureToken);
            return new MessageDialog(
                futureTokenMessage,
                MessageType.Warning,
                _messageService)
            {
                Title = Resources.Dialogs_Common_Title_Warning,
                ShowDialogAlways = false
            };
        }
        /// <summary>
        /// Same warning shape as the market-closed message: warning title and ShowDialogAlways off.
        /// </summary>
        public static IDialogMessage CreateTradeConditionChangedMessage()
        {
            return new MessageDialog(
                Resources.TradeConditionChangedDialog,
                MessageType.Warning,
                _messageService)
            {
                Title = Resources.Dialogs_Common_Title_Warning,
                ShowDialogAlways = false
            };
        }

        /// <summary>
        /// Сообщение для информирования.
        /// </summary>
        /// <param name="title">Заголовок.</param>
        /// <param name="text">Текст сообщения.</param>
        /// <param name="type">Тип сообщения.</param>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogMessage CreateMessage(object title, string text, MessageType type)
        {
            // Title takes an object and is assigned as-is, with no conversion to text.
            return new MessageDialog(text, type, _messageService)
            {
                Title = title
            };
        }
        public static IDialogMessage CreateNoConnectMessage()
        {
            // This overload sets no title. The title is set after construction through the cast
            // below.
            var dlg = CreateMessage(Resources.NoConnectWindow_MessageCaptionNoConnect, MessageType.Warning);
            ((IPopupWindow)dlg).Title = Resources.NoConnectWindow_ButtonTiteleNoConnect_Context;
            // The cast above throws InvalidCastException if the returned dialog does not implement
            // IPopupWindow.
            return dlg;
        }
        /// <summary>
        /// Диалоговое окно сохранения файла (Действие сохранить).
        /// </summary>
        /// <param name="filePath">Название файла.</param>
        /// <param name="fileTypes">Типы файлов.</param>
        /// <param name="selectedFileType">Выбранный тип файла.</param>
        /// <param name="settings">Настройки папки.</param>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogFileSave CreateSaveAs(
            string filePath, List<FileType> fileTypes, FileType selectedFileType, FolderSettings settings = null)
        {
            // settings may be null. SaveAsDialog always sets CurrentFolder to the Documents base
            // folder under the user's personal folder.
            return new SaveAsDialog(filePath, fileTypes, selectedFileType, settings);
        }
        /// <summary>
        /// Диалоговое окно сохранения программы (Действие сохранить).
        /// </summary>
        /// <param name="filePath">Путь до файла.</param>
        /// <param name="fileTypes">Типы файлов.</param>
        /// <param name="selectedFileType">Выбранный тип файла.</param>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogFileSave CreateSaveProgramAs(string filePath, List<FileType> fileTypes, FileType selectedFileType)
        {
            return new SaveProgramAsDialog(filePath, fileTypes, selectedFileType);
        }
        /// <summary>
        /// Диалоговое окно для выбора начала и конца диапазона времени.
        /// </summary>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogSelectDateRange CreateSelectDateRange()
        {
            return new SelectDateRangeDialog();
        }
        /// <summary>
        /// The testing and optimization variants differ only in the dialog class they create.
        /// </summary>
        public static IDialogSelectDateRange CreateSelectTestingDateRange()
        {
            return new SelectTestingDateRangeDialog();
        }
        public static IDialogSelectDateRange CreateSelectOptimizationDateRange()
        {
            return new SelectOptimizationDateRangeDialog();
        }
        /// <summary>
        /// Диалоговое окно расчёта эквити.
        /// </summary>
        /// <returns>Диалоговое окно.</returns>
        public static IDialogEquityCalculation CreateEquityCalculation()
        {
            return new EquityCalculationDialog();
        }
        /// <summary>
        /// Диалоговое окно с отображением прогресса.
        /// </summary>
        /// <returns></returns>
        public static IDialogProgress CreateProgress()
        {
            return new ProgressDialog();
        }
        /// <summary>
        /// Диалоговое окно с отображением прогресса с текстом.
        /// </summary>
        /// <returns></returns>
        public static IDialogProgressWithText CreateProgressWithText()
        {
            return new ProgressWithTextDialog();
        }

        /// <summary>
        /// Диалоговое окно с предложением сохранить результат.
        /// </summary>
        /// <returns></returns>
        public static IDialogSaveReportProgress CreateSaveReportProgress()
        {
            return new SaveReportProgressDialog();
        }

        /// <summary>
        /// Диалоговое окно для создания параметров через строку передачи параметров.
        /// </summary>
        /// <returns></returns>
        public static IDialogCreateParametersSet CreateParametersSet()
        {
            return new CreateParametersSetDialog();
        }

        /// <summary>
        /// Диалоговое окно с выбором сохранения данных таблицы.
        /// </summary>
        /// <returns></returns>
        public static IDialogSpread CreateSpread()
        {
            return new SpreadDialog();
        }
        /// <summary>
        /// Диалоговое окно для выбора типа добавляемого индикатора.
        /// </summary>
        /// <returns></returns>
        public static IDialogChooseAddingIndicatorType CreateChooseAddingIndicatorType()
        {
            return new ChooseAddingIndicatorTypeDialog();
        }
        /// <summary>
        /// Диалоговое окно применения настроек.
        /// </summary>
        /// <returns></returns>
        public static IDialogApplySettings CreateApplySettings()
        {
            return new ApplySettingsDialog();
        }

        /// <summary>
        /// Диалоговое окно с комбобоксом для выбора.
        /// </summary>
        /// <returns></returns>
        public static IDialogComboboxSelection CreateComboboxSelection(List<Tuple<int, string, object>> filetypeList)
        {
            return new ComboboxSelectionDialog(filetypeList);
        }
        /// <summary>
        /// Диалоговое окно с полями: название, начало диапазона, конец диапазона, интервал.
        /// Используется для создания копий приложения.
        /// </summary>
        /// <returns></returns>
        public static IDialogCreateAppCopy CreateAppCopy(
            IEnumerable<ProgramVariable> variables, int startLength, AppColor[] colors)
        {
            return new CreateAppCopyDialog(variables, startLength, colors);
        }

        /// <summary>
        /// Debug dialog.
        /// </summary>
        /// <returns>Debug dialog.</returns>
        public static IDialogDebug CreateDebug()
        {
            return new DebugDialog();
        }
        /// <summary>
        /// Диалоговое окно для выбора вида ограничений.
        /// </summary>
        /// <returns></returns>
        public static IDialogOptimizationRestrictions CreateOptimizationRestrictions()
        {
            return new OptimizationRestrictionsDialog();
        }

        /// <summary>
        /// Метод строит диалоговое окно подтверждения перезаписи файла.
        /// </summary>
        /// <param name="selectedFileToSaveInfo">Информация о файле, в который записываются данные.</param>
        /// <param name="selectedDefaultPathInfo">Информация о файле, из которого берутся данные.</param>
        /// <returns>OverwriteConfirmationDialog с информацией о сравнении двух файлов.</returns>
        public static IPopupWindow CreateOverwriteConfirmation(
            FileInfo selectedFileToSaveInfo, FileInfo selectedDefaultPathInfo)
        {
            // Old is the save target that gets overwritten. New is the source whose data is
            // written.
            var oldFileName = selectedFileToSaveInfo.GetFileName();
            var newFileName = selectedDefaultPathInfo.GetFileName();

            // A new size of 0 hides the new-file details in FileComparisonInfo.
            var oldFileSize = selectedFileToSaveInfo.GetFileSize();
            var newFileSize = selectedDefaultPathInfo.GetFileSize();

            var oldFileDateTime = selectedFileToSaveInfo.GetFileCreateDateTime();
            // The creation time is passed by ref, so the call may change the variable. Only the
            // returned value is passed on to the dialog.
            var oldFileDate = ReferenceServiceFunctionType.FreeDatabase(ref oldFileDateTime);
            var newFileDateTime = selectedDefaultPathInfo.GetFileCreateDateTime();
            var newFileDate = ReferenceServiceFunctionType.FreeDatabase(ref newFileDateTime);

            // Hands off to FileDialogFactory, which builds the full two-file dialog with both
            // detail flags on.
            return FileDialogFactory.CreateOverwriteConfirmation(oldFileName, newFileName, oldFileSize, newFileSize, oldFileDate, newFileDate);
        }
    }
}
