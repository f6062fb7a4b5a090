/*
 * Builds an account trading report as an HTML folder or a PDF file, saves it to a folder the user
 * picks, and then tries to open it. ReportSaveCommandExecute shows the file-type and folder dialog
 * and probes the folder by creating a temporary file. It then calls SaveReport, which shows a
 * progress dialog while StartDocumentSave runs on a background STA thread. StartDocumentSave
 * snapshots the active positions, merges and orders the closed history records, builds the symbol
 * share tables through GetKindSymbols, and hands everything to HtmlReport or PdfReport. The
 * dialogs, the worker thread, _pdfReport, _savePath and _executionPath are fields shared across
 * these steps. They are read afterwards for cancellation cleanup, the ReportSaved log entry and
 * opening the result.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Xps.Packaging;
using System.Threading;
using GarsaVik.Client.LayoutControls.Documents;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.ViewModel.Factory;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Trade;
using GarsaVik.Common.UI.Windows.Models;
using GarsaVik.Model.Client.Log;
using GarsaVik.Model.Trade;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Client.ViewModel;
using GarsaVik.Client.Infrastructure;
using GarsaVik.Client.LayoutControls.Models;
using Model.Client;
using Common.UI;
using GarsaVik.Client.LayoutControls;
using Microsoft.Win32;
using NLog;
using Reports.Views;

namespace GarsaVik.Client.ViewModel.Reports.SaveDocuments
{
    public sealed class ReportsSaveDocumentsVm : ViewModelBase
    {
        /// <summary>
        /// Supplies ReportPositions and ReportPositionsAll for the closed-position table, and
        /// CleanReportPositions for the totals and the symbol share tables.
        /// </summary>
        private readonly ReportsPositionsManager _reportsPositionsManager;
        private readonly IInstrumentsProcessor _instrumentsProcessor;
        private readonly ISystemLog _systemLog;
        private readonly IClientLoginService _loginService;
        /// <summary>
        /// Passed to the closed-position factory and to HtmlReport. Reports.IsIpamm is a separate
        /// flag: it decides whether money transfers are skipped and how floating P/L is formatted.
        /// </summary>
        private readonly bool _isIpamm;

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The HTML folder or PDF file created by StartDocumentSave. The progress dialog's close
        /// handler deletes it when the save is cancelled.
        /// </summary>
        private string _savePath;
        /// <summary>
        /// The file opened after a successful save and written to the ReportSaved log entry. For
        /// HTML it is report.html inside _savePath; for PDF it equals _savePath.
        /// </summary>
        private string _executionPath;
       

        #region Properties

        internal IClientTradeProcessor ClientTradeProcessor { get; private set; }
        internal TradeVm TradeVm { get; private set; }
        internal ReportsVm Reports { get; private set; }
        internal IUserManager UserProcessor { get; private set; }
        internal string AccountNumber { get; private set; }
        internal AccountCategory AccountCategory { get; private set; }
        internal string StrategyName { get; private set; }
        internal string ModelingType { get; private set; }

        internal decimal Balance { get; private set; }

        /// <summary>
        /// Formats with "n0" in the current culture, giving group separators and no decimals. For
        /// example, a pip total of 1234.6 shows as "1,235" under an English culture.
        /// </summary>
        internal string TotalHistoryPips
        {
            get
            {
                return $"{_reportsPositionsManager.CleanReportPositions.Sum(x => x.Pips):n0}";
            }
        }

        /// <summary>
        /// Uses "f0" when ClientTradeProcessor.QuoteEditor is true and "f2" otherwise, so a profit
        /// sum of 12.346 shows as "12" or "12.35".
        /// </summary>
        internal string TotalHistoryProfit
        {
            get
            {
                return
                    $"{_reportsPositionsManager.CleanReportPositions.Sum(x => x.Profit).ToString(ClientTradeProcessor.QuoteEditor ? "f0" : "f2")}";
            }
        }

        internal string TotalHistoryCommission
        {
            get
            {
                return
                    $"{_reportsPositionsManager.CleanReportPositions.Sum(x => x.FullCommission).ToString(ClientTradeProcessor.QuoteEditor ? "f0" : "f2")}";
            }
        }

        /// <summary>
        /// The summed overnight charge is negated and always shown with two decimals, whatever
        /// QuoteEditor is. A FullOvernight total of 3.5 shows as "-3.50".
        /// </summary>
        internal string TotalHistoryOverNight
        {
            get
            {
                return
                    $"{_reportsPositionsManager.CleanReportPositions.Sum(x => x.FullOvernight) * -1:f2}";
            }
        }
       

        /// <summary>
        /// Only Trader, Demo and IPammTrader map to header text; any other category throws
        /// NotImplementedException. SaveReport reads this on the caller's thread, so that exception
        /// reaches the catch-all in ReportSaveCommandExecute.
        /// </summary>
        internal string AccountTypeName
        {
            get
            {
                return AccountCategory == AccountCategory.Trader ? ResourcesReports.PdfReport_MainPage_Header_Account_Trader :
                    AccountCategory == AccountCategory.Demo ? ResourcesReports.PdfReport_MainPage_Header_Account_Demo :
                        AccountCategory == AccountCategory.IPammTrader ? ResourcesReports.PdfReport_MainPage_Header_IPamm :
                            throw new NotImplementedException();
            }
        }
        #endregion

        /// <summary>
        /// Only stores its arguments; no dialogs or files are touched until
        /// ReportSaveCommandExecute runs.
        /// </summary>
        public ReportsSaveDocumentsVm(IClientTradeProcessor clientTradeProcessor,
            AccountCategory accountCategory,
            IUserManager userProcessor,
            ReportsPositionsManager reportsPositionsManager,
            IInstrumentsProcessor instrumentsProcessor,
            TradeVm tradeVm,
            ISystemLog systemLog, IClientLoginService loginService, ReportsVm reports, string accountNumber, bool isIpamm, decimal balance, bool isTestingReport = false, string strategyName = "", string modelingType = "")
        {
            ClientTradeProcessor = clientTradeProcessor;
            UserProcessor = userProcessor;
            _reportsPositionsManager = reportsPositionsManager;
            _instrumentsProcessor = instrumentsProcessor;
            TradeVm = tradeVm;
            _systemLog = systemLog;
            _loginService = loginService;
            Reports = reports;
            AccountNumber = accountNumber;
            Balance = balance;
            _isIpamm = isIpamm;
            IsTestingReport = isTestingReport;
            StrategyName = strategyName;
            ModelingType = modelingType;
            AccountCategory = accountCategory;
        }


        /// <summary>
        /// Set by ReportSaveCommandExecute and later read by SaveReport, StartDocumentSave and the
        /// cancel handler for the folder, base name, file type and options. Those methods must
        /// therefore run only after the dialog has been shown.
        /// </summary>
        private EmulatorListClientScope _dialog;
        /// <summary>
        /// Kept as a field so the progress dialog's close handler, on the UI thread, can call Stop
        /// while the worker generates the PDF.
        /// </summary>
        private PdfReport _pdfReport;
        private string _reportSaveFolder;
        /// <summary>
        /// Loaded lazily from UserSettings.ListTextFile whenever the backing field is empty.
        /// Assigning a different value raises PropertyChanged and writes the value back to that
        /// setting, so the chosen folder is reused next time.
        /// </summary>
        public string ReportSaveFolder
        {
            get
            {
                if (string.IsNullOrEmpty(_reportSaveFolder))
                {
                    _reportSaveFolder = IsTestingReport ? ClientTradeProcessor.UserSettings.ListTextFile : ClientTradeProcessor.UserSettings.ListTextFile;
                }
                return _reportSaveFolder;
            }
            set
            {
                if (_reportSaveFolder == value) return;

                _reportSaveFolder = value;
                OnPropertyChanged("ReportSaveFolder");

                if (IsTestingReport)
                {
                    ClientTradeProcessor.UserSettings.ListTextFile = _reportSaveFolder;
                    return;
                }

                ClientTradeProcessor.UserSettings.ListTextFile = _reportSaveFolder;
            }
        }

        public void ReportSaveCommandExecute(DateTime from, DateTime to)
        {

            // Only HTML and PDF are offered, with HTML preselected.
            var format = new List<FileType> { FileType.Html, FileType.Pdf };

            // The default name is "Account", then the account number, "_", and the date from
            // UserProcessor.SortSolution as two-digit day, month and year in the invariant
            // culture; for example, account 12345 gives "Account12345_" followed by six digits.
            // The callback reports a length of 0 and the current UTC time for every file type.
            _dialog = SolutionOptionsClientScope.ShowPane("Account" + AccountNumber + "_" + UserProcessor.SortSolution().ToString("ddMMyy", CultureInfo.InvariantCulture), format, FileType.Html, (FileType type, out long lenght, out DateTime time) =>
            {
                lenght = 0;
                time = DateTime.UtcNow;
            });
            // Opens the dialog in the remembered folder.
            _dialog.SelectContext = ReportSaveFolder;
            _dialog.SplitWindow = true;
           _dialog.ClearAssembly = true;
            // CheckEmulator and UpdateNode start enabled. StartDocumentSave reads them after the
            // dialog closes: CheckEmulator decides whether comment rows are added, and UpdateNode
            // whether ReportPositionsAll is merged in.
            _dialog.CheckEmulator = true;
            _dialog.UpdateNode = true;
            _dialog.UpdateClient = ResourcesLocalization.Resources.WarningViewModel_RightsNeed;

            // OpenQueue returns a nullable bool; both false and null skip saving.
            if (_dialog.OpenQueue() == true)
            {
                // Assigning through the property also persists the folder to user settings.
                ReportSaveFolder = _dialog.SelectContext;

                try
                {
                    if (!Directory.Exists(ReportSaveFolder))
                    {
                        Directory.CreateDirectory(ReportSaveFolder);
                    }
                    // Creates Access.txt with a one-byte buffer and DeleteOnClose. An unwritable
                    // folder throws here before any report work starts. The file stays in place
                    // during the whole SaveReport call and is removed when the using block ends.
                    using (File.Create(Path.Combine(ReportSaveFolder, "Access.txt"), 1, FileOptions.DeleteOnClose))
                    {
                        SaveReport(from, to);
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // Access failures and any other exception from folder setup or SaveReport both
                    // end in the same rights warning, which names the folder.
                    ShowSaveExceptionWindow(ReportSaveFolder);
                }
                catch
                {
                    ShowSaveExceptionWindow(ReportSaveFolder);
                }
            }
        }

        /// <summary>
        /// Shared with the close handler and the code after OpenQueue, which coordinate through
        /// _saveReportThread being null or not.
        /// </summary>
        private PartitionSettingsClientScope _saveReportProgressDialog;
        private Thread _saveReportThread;
        /// <summary>
        /// Runs on the caller's thread and blocks in the progress dialog's OpenQueue while the
        /// worker thread writes the report.
        /// </summary>
        private void SaveReport(DateTime from, DateTime to)
        {
            _saveReportProgressDialog = SolutionOptionsClientScope.OpenQueue();
           
            _saveReportProgressDialog.ResolveNode = UserProcessor.SortSolution();
            _saveReportProgressDialog.ResolveDockingPane = @from;
            _saveReportProgressDialog.DisposeFile = to;
            _saveReportProgressDialog.ExitAssembly = _dialog.ExitAssembly;

            // The same wording is passed to StartDocumentSave as stringDisplay, so the progress
            // dialog and the report show the same result-of-trade text.
            _saveReportProgressDialog.IncreaseServer = Reports.IsFullResultOfTrade
               ? ResourcesLocalization.Resources.Popups_SaveReportView_DispalyResultOfTradeFull
               : ResourcesLocalization.Resources.Popups_SaveReportView_DispalyResultOfTradeNotFull;
            _saveReportProgressDialog.CleanActivator = AccountTypeName;
            // True only for PDF output.
            _saveReportProgressDialog.HidePath = (_dialog.HideAssembly == FileType.Pdf);


            // Cleared so a cancel that happens before the PDF report is constructed calls Stop on
            // nothing.
            _pdfReport = null;
            // The worker logs every exception instead of letting it escape the thread.
            _saveReportThread = new Thread(() =>
            {
                try
                {
                    StartDocumentSave(_saveReportProgressDialog.IncreaseServer);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Failed to save report");
                }
            })
            {IsBackground = true, Priority = ThreadPriority.Highest};
            // The apartment has to be set before Start. WPF elements can only be created on STA
            // threads.
            _saveReportThread.SetApartmentState(ApartmentState.STA);
            
            // Runs when the progress dialog closes. If Result is false, the save counts as
            // cancelled: the handler stops PDF generation, waits for the worker, clears the thread
            // field and deletes the partly written folder or file. HTML has no stop call, so here
            // Join waits for the HTML save to finish before deleting it.
            _saveReportProgressDialog.CloseDrive += (sender, args) =>
            {
                if (_saveReportThread != null && !_saveReportProgressDialog.Result)
                {
                    if (_dialog.HideAssembly == FileType.Pdf)
                    {
                        _pdfReport?.Stop();
                    }

                    // Joining before deleting makes sure the worker no longer writes to _savePath.
                    _saveReportThread.Join();
                    // A null field tells the code after OpenQueue that the save was cancelled, so
                    // the ReportSaved entry is skipped.
                    _saveReportThread = null;
                    switch (_dialog.HideAssembly)
                    {
                        case FileType.Html:
                            if (Directory.Exists(_savePath))
                                Directory.Delete(_savePath, true);
                            break;
                        case FileType.Pdf:
                            if (File.Exists(_savePath))
                                File.Delete(_savePath);
                            break;
                    }
                }
            };

            // The thread must start before OpenQueue, because OpenQueue blocks until the dialog
            // closes.
            _saveReportThread.Start();
            var resultReport = _saveReportProgressDialog.OpenQueue();

            // A non-null thread means the dialog closed without cancelling. Join waits for the
            // worker to finish before the save is logged.
            if (_saveReportThread != null)
            {
                _saveReportThread.Join();
                _saveReportThread = null;
                _systemLog.WriteEvent(LogEvent.ReportSaved, new object[] { _executionPath });
            }

            if (resultReport == true)
            {
                // CanOpenPdf is checked for both HTML and PDF output before opening
                // _executionPath.
                if (CanOpenPdf())
                {
                    try
                    {
                        // With ErrorDialog false, no system error dialog is shown; a failure to
                        // start is handled by the Win32Exception catch below.
                        var process = new Process
                        {
                            StartInfo = {FileName = _executionPath, ErrorDialog = false}
                        };
                        process.Start();
                    }
                    catch (Win32Exception ex)
                    {
                        // The user sees nothing here. File-association details for the extension,
                        // plus OS, processor, video and memory info, are sent with the exception
                        // through the login service.
                        var str = FileAssociationsInfo.GetFileAssociationsInfo(Path.GetExtension(_executionPath));
                        _loginService.SendErrorReport($"Fake from ReportsSaveDocumentsVm. {str} {Diagnostics.GetOsInfo()} {Diagnostics.GetProcessorInfo()} {Diagnostics.GetVideoInfo()} {Diagnostics.GetMemoryInfo()}", ex);
                    }
                }
                else
                {
                  // Reached when neither registry check in CanOpenPdf succeeds. It shows a warning
                  // naming the saved file.
                  ShowOpenPdfExceptionWindow(_executionPath);
                }
            }
        }

        /// <summary>
        /// Returns rows of symbol name, share of position count and profit sum, ordered by Amount
        /// descending. A Buy or Sell kind keeps the top 7 rows plus an "other symbols" row. A null
        /// kind keeps the top 8 and returns the remaining names and their total share through the
        /// out strings.
        /// </summary>
        private ObservableCollection<SymbolItemVm> GetKindSymbols(ExecutionRule? kind, IEnumerable<IHistoryRecord> clearPosition, out string reportOtherSymbols, out string reportSymbolsAmountPercent)
        {
            // Both out strings stay empty for null or empty input, and for any non-null kind.
            reportOtherSymbols = "";
            reportSymbolsAmountPercent = "";
            var positions = clearPosition?.ToList();
            var result = new ObservableCollection<SymbolItemVm>();

            if (positions == null || !positions.Any()) return result;

            // Filters on an exact ExecutionRule match, so a Buy kind keeps only records whose rule
            // equals Buy.
            if (kind.HasValue)
                positions = positions.Where(x => x.ExecutionRule == kind.Value).ToList();

            // The IsBuy or IsSell filter runs on the already filtered list. Instruments come out
            // distinct, in first-seen order.
            var symbols = (kind.HasValue
                ? positions.Where(x => kind == ExecutionRule.Buy ? x.ExecutionRule.IsBuy() : x.ExecutionRule.IsSell())
                : positions).Select(x => x.InstrumentId).Distinct().ToArray();

            // Each share is the instrument's count divided by the filtered total. With 10 buy
            // positions, 4 of them on one instrument, that instrument's Value is 0.4. Names are
            // looked up by id in _instrumentsProcessor.TestPartition.
            var tempResult = symbols.Select(s => new
            {
                InstrumentId = s,
                InstrumentPositions = kind.HasValue ? positions.Where(x => x.InstrumentId == s && x.ExecutionRule == kind.Value).ToArray() : positions.Where(x => x.InstrumentId == s).ToArray()
            }).Select(group => new
            {
                Group = group,
                Value = (double)group.InstrumentPositions.Count() / positions.Count
            }).Select(c => new SymbolItemVm
            {
                Symbol = _instrumentsProcessor.TestPartition[c.Group.InstrumentId].Name,
                Amount = new AmountWithWidthVm { Value = c.Value },
                Profit = c.Group.InstrumentPositions.Sum(x => x.Profit)
            }).ToList();

            tempResult = tempResult.OrderByDescending(x => x.Amount).ToList();

            double otherSymbolsSum = 0;
            // The Buy and Sell tables keep one row fewer than the all-symbols table, leaving room
            // for their extra "other symbols" row.
            var countSymbols = !kind.HasValue ? 8 : 7;
            for (var index = 0; index < tempResult.Count; index++)
            {
                if (index < countSymbols)
                {
                    result.Add(tempResult[index]);
                }
                else
                {
                    otherSymbolsSum += tempResult[index].Amount.Value;
                }
            }

            // The "other symbols" row is added only for a Buy or Sell kind, and only when some
            // share was left over.
            if (otherSymbolsSum > 0 && kind.HasValue)
                result.Add(new SymbolItemVm { Symbol = ResourcesReports.PdfReport_MainPage_Symbols_Table_OtherSymbols, Amount = new AmountWithWidthVm { Value = otherSymbolsSum } });


            // For the all-symbols table, the leftover names are joined with ", " and their summed
            // share is written as a whole percent. Leftovers of 0.05 and 0.02 give two names and
            // "7%". With no leftovers, the name text is empty and the percent is "0%".
            if (!kind.HasValue)
            {
                var otherSymbols = string.Empty;
                double sumamont = 0;
                for (var index = countSymbols; index < tempResult.Count; index++)
                {
                    sumamont += tempResult[index].Amount.Value;
                    otherSymbols = otherSymbols + tempResult[index].Symbol;
                    if (index != tempResult.Count - 1)
                    {
                        otherSymbols += ", ";
                    }
                }
                reportOtherSymbols = otherSymbols;
                reportSymbolsAmountPercent = (sumamont * (double)100).ToString("F0") + "%";
            }

            return result;
        }

        /// <summary>
        /// Runs on the worker thread and fills _savePath and _executionPath, which SaveReport and
        /// the close handler read afterwards.
        /// </summary>
        private void StartDocumentSave(string stringDisplay)
        {
            // Creates the chosen folder again if it no longer exists when the worker starts.
            if (!Directory.Exists(_dialog.SelectContext))
            {
                Directory.CreateDirectory(_dialog.SelectContext);
            }

            var globalString = TradeVm.TotalString;
            var factory = new FactoryHistoryTradeVm(ClientTradeProcessor, Reports.InstrumentsVm);
            var positions = new ObservableCollection<object>();

            var floatingPl = 0m;
            if (TradeVm.ActivePositions != null)
            {
                // OrderBy is a stable sort, so the final order is by DeferredOrder, with Number
                // descending among equal DeferredOrder values.
                foreach (var position in TradeVm.ActivePositions.OrderByDescending(x => x.Number).OrderBy(x => x.DeferredOrder))
                {
                    // Each position is frozen into a snapshot. All of them are listed, but only
                    // active ones add to floatingPl.
                    var positionlite = position.GetAsFrozen();
                    if (positionlite.IsActive)
                    {
                        floatingPl += positionlite.Profit;
                    }
                    positions.Add(positionlite);
                    if (_dialog.CheckEmulator && !string.IsNullOrEmpty(positionlite.Comment))
                    {
                        // Open-position comment rows span 12 columns and carry Number;
                        // closed-position comment rows below span 13 and carry PartiallyNumber.
                        var commentPosition = (MergeableString)positionlite.Comment;
                        commentPosition.ColumnSpan = 12;
                        positions.Add(new PositionCommentLineDataItem
                        {
                            Number = positionlite.Number,
                            DateCreated = commentPosition
                        });
                    }
                }
            }

            var newPos = new ObservableCollection<object>();
            var reportPositions = new List<IHistoryRecord>();

            if (_reportsPositionsManager.ReportPositions != null)
            {
                reportPositions.AddRange(_reportsPositionsManager.ReportPositions);
            }

            // When UpdateNode is set, records from ReportPositionsAll that HistoryRecordComparer
            // does not match against ReportPositions are appended, with duplicates among them
            // removed.
            if (_reportsPositionsManager.ReportPositionsAll != null && _dialog.UpdateNode)
            {
                var comparer = new HistoryRecordComparer();
                var dif = _reportsPositionsManager.ReportPositionsAll.Except(reportPositions, comparer).Distinct(comparer);
                reportPositions.AddRange(dif);
            }

            // Rows are ordered by DateClosed. Money transfers are skipped for IPAMM reports and
            // otherwise built through the transaction-log factory. Every other record must be a
            // HistoryPositionRecord, since the cast throws for any other type.
            foreach (var ticket in reportPositions.OrderBy(x => x.DateClosed))
            {
                var transactionLogLine = ticket as MoneyTransferLog;

                if (Reports.IsIpamm && transactionLogLine != null)
                    continue;

                var position = transactionLogLine == null ? factory.CreateClosedPositionViewModel(ticket.InstrumentId,
                    (HistoryPositionRecord)ticket, _isIpamm) :
                    factory.CreateClosedPositionViewModelFromTransactionLog(transactionLogLine);
                newPos.Add(position);
                if (string.IsNullOrEmpty(ticket.Comment) || !_dialog.CheckEmulator)
                {
                    continue;
                }

                var comment = (MergeableString) ticket.Comment;
                comment.ColumnSpan = 13;
                var commentPosition = new PositionCommentLineDataItem
                {
                    PartiallyNumber = ticket.PartiallyNumber,
                    DateCreated = comment
                };
                newPos.Add(commentPosition);
            }

            var savedocument = new DocumentSaver();
            // DocumentSaver progress is wired only for HTML output; PDF progress comes from
            // PdfReport further down.
            if (_dialog.HideAssembly == FileType.Html)
            {
                savedocument.ProgressChanged += (sender, args) =>
                {
                    _saveReportProgressDialog.BuildDialog = args.Progress;
                    _saveReportProgressDialog.RebuildSolution = args.FinishedPagesCount;

                    if (_dialog.HideAssembly == FileType.Html)
                    {
                        // Also reports the current size of the HTML output folder. _savePath is
                        // assigned below, before SaveToHtmlDocument can raise progress.
                        _saveReportProgressDialog.TestStream = FileSystemHelper.DirectorySize(new DirectoryInfo(_savePath), true);
                    }
                };
            }

            // All three calls write to the same out variables, so only the values from the
            // all-symbols call reach the reports.
            var buys = GetKindSymbols(ExecutionRule.Buy, _reportsPositionsManager.CleanReportPositions, out string otherSymbols, out string amountPercentOtherSymbols);
            var sells = GetKindSymbols(ExecutionRule.Sell, _reportsPositionsManager.CleanReportPositions, out otherSymbols, out amountPercentOtherSymbols);
            var symbols = GetKindSymbols(null, _reportsPositionsManager.CleanReportPositions, out otherSymbols, out amountPercentOtherSymbols);

            switch (_dialog.HideAssembly)
            {
                case FileType.Html:
                    // The output folder is built from the chosen folder and the dialog's base
                    // name, and is created before HtmlReport receives it.
                    _savePath  = FileSystemHelper.GetFreeFolderName(Path.Combine(_dialog.SelectContext, _dialog.ExitAssembly));
                    Directory.CreateDirectory(_savePath);
                    var report = new HtmlReport(this, buys, sells, symbols, otherSymbols,
                        amountPercentOtherSymbols, stringDisplay, savedocument,
                        positions, newPos, floatingPl, globalString, _savePath, _isIpamm);
                    _executionPath = Path.Combine(_savePath, "report.html");
                    savedocument.SaveToHtmlDocument(_executionPath, report.GetTemplate());
                    break;
                case FileType.Pdf:
                    var templateModel = new HtmlTemplate(Reports, false);
                    // Floating P/L is formatted with N0 for IPAMM reports and N2 otherwise.
                    _pdfReport = new PdfReport(this, templateModel, positions, newPos, globalString,
                        string.Format(Reports.IsIpamm ? "{0:N0}" : "{0:N2}", floatingPl), buys, sells, symbols, otherSymbols, amountPercentOtherSymbols);
                    using (_pdfReport)
                    {
                        _savePath = FileSystemHelper.GetFreeFileName(Path.Combine(_dialog.SelectContext, _dialog.ExitAssembly + ".pdf"));
                        _executionPath = _savePath;
                        _pdfReport.ProgressChanged += (sender, args) =>
                        {
                            _saveReportProgressDialog.BuildDialog = args.Progress;
                            _saveReportProgressDialog.RebuildSolution = args.FinishedPagesCount;
                        };
                        // The total page count is set before Generate so the progress dialog can
                        // show progress against it.
                        _saveReportProgressDialog.RebuildDrive = _pdfReport.PagesCount;
                        // The file is written only when Generate returns true.
                        if (_pdfReport.Generate())
                        {
                            _pdfReport.Save(_savePath);
                        }
                    }
                    break;
            }

            // Progress is set to complete on both paths, including when Generate returned false.
            _saveReportProgressDialog.BuildDialog = 1;
            GC.Collect();
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        internal bool IsTestingReport;

        /// <summary>
        /// The message is the rights-needed text followed by the folder path.
        /// </summary>
        private static void ShowSaveExceptionWindow(string forbidenDir)
        {
            SolutionOptionsClientScope.ClearSymbol(Resources.Popups_SignalWarningView_Title,
                    Resources.WarningViewModel_RightsNeed + " " + forbidenDir, MessageType.Error).OpenQueue();
        }

        /// <summary>
        /// Returns true when the Windows ProductName contains "Windows 10", or when the
        /// application/pdf MIME entry has a CLSID value. A registry error, including a missing
        /// ProductName, is logged and yields false.
        /// </summary>
        private bool CanOpenPdf()
        {
            try
            {
                using (var baseKey = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion"))
                {
                    if (baseKey != null)
                    {
                        var productName = (string)baseKey.GetValue("ProductName");

                        if (productName.Contains("Windows 10"))
                        {
                            return true;
                        }
                    }
                }
                using (var key1 = Registry.ClassesRoot.OpenSubKey(@"MIME\Database\Content Type\application/pdf"))
                {
                    if (key1 != null && (key1.GetValue("CLSID") != null))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
                _logger.Error("Faild to open Win Registry");
            }

            return false;
        }

        private static void ShowOpenPdfExceptionWindow(string fileName)
        {
            // The resource text gets the file name inserted as its first format argument.
            var message = string.Format(Resources.PdfWarning_NoSoftwareToOpen_Text, fileName);
            SolutionOptionsClientScope.ClearSymbol(Resources.PdfWarning_NoSoftwareToOpen_Title, message, MessageType.Error).OpenQueue();
        }
    }   
}
