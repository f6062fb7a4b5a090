/*
 * Builds a multi-page A4 PDF trading report with PdfSharpCore and MigraDocCore. The report has a
 * main page with summary tables, two WPF chart bitmaps and a symbol volume table, followed by
 * paged tables of opened and closed positions. The constructor stores the prepared view-model
 * data, creates the PdfDocument and computes PagesCount in advance. Generate then draws the main
 * page before the two position tables, because the main page creates the fonts that the footers
 * and cell trimming reuse. Each page gets its own XGraphics, MigraDoc tables are rendered onto it
 * at fixed point offsets, and each completed page gets AddFooter and a ProgressChanged event. Stop
 * sets a flag that Generate and the row loops poll, and Save and Dispose both act on the one
 * PdfDocument.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GarsaVik.Client.LayoutControls.Documents;
using GarsaVik.Client.LayoutControls.Models;
using GarsaVik.Client.LayoutControls.Tools.Converters;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.ViewModel.Converters;
using GarsaVik.Client.ViewModel.Reports.Tools;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Trade;
using MigraDocCore.DocumentObjectModel;
using MigraDocCore.DocumentObjectModel.Shapes.Charts;
using MigraDocCore.DocumentObjectModel.Tables;
using MigraDocCore.Rendering;
using PdfSharpCore;
using PdfSharpCore.Drawing;
using PdfSharpCore.Drawing.Layout;
using PdfSharpCore.Pdf;
using Reports.Views;
using Color = MigraDocCore.DocumentObjectModel.Color;
using Colors = MigraDocCore.DocumentObjectModel.Colors;
using Style = MigraDocCore.DocumentObjectModel.Style;
using VerticalAlignment = MigraDocCore.DocumentObjectModel.Tables.VerticalAlignment;

namespace GarsaVik.Client.ViewModel.Reports.SaveDocuments
{
    // ----------------------------------------------------------------------
    // Creates a PDF-Document for a Performance-Report
    // ----------------------------------------------------------------------
    internal sealed class PdfReport : IDisposable
    {
        /// <summary>
        /// Every page added, whether the main page or a table page, gets this size; the fixed y
        /// coordinates used throughout (such as the footer between 782 and 811 points) are laid out
        /// for an A4 page of 842 points height.
        /// </summary>
        private const PageSize BasePageSize = PageSize.A4;

        private const bool TableHeaderIsBold = true;

        /// <summary>
        /// Composite format for the summary value cells. N without a precision uses the current
        /// culture's default number of decimals, and values that are not IFormattable, such as the
        /// "-" placeholders, are written unchanged.
        /// </summary>
        private const string PriceFormat = "{0:N}";

        /// <summary>
        /// Data rows per continuation page of a positions table. The first page of each table holds
        /// fewer rows (52, or 50 for closed positions when there are no opened ones) because titles
        /// sit above it. Both CalculatePagesCount and the page-break checks rely on these
        /// capacities, so they must be changed together.
        /// </summary>
        private const int MaxRowsCount = 54;

        /// <summary>
        /// Source of account, user, report-mode and totals data; IsIpamm on its Reports property
        /// decides which columns are visible, which headers are used and how many decimals numbers
        /// get.
        /// </summary>
        private readonly ReportsSaveDocumentsVm _rvm;

        /// <summary>
        /// Column layouts for the opened and closed positions tables, built once in the
        /// constructor. Headers and visibility depend on IsIpamm, and CreatePositionsTable spreads
        /// the width of hidden columns over the visible ones.
        /// </summary>
        private readonly Column[] _oColumns;
        private readonly Column[] _cColumns;
        /// <summary>
        /// The culture's short date pattern followed by a 24-hour time, e.g. "M/d/yyyy HH:mm" under
        /// en-US; used for the footer timestamp, the main page and the date cells of both position
        /// tables.
        /// </summary>
        private readonly string DateFormat = string.Format("{0} {1}",
            CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern,
            "HH:mm");
        /// <summary>
        /// WPF visual holding the charts; CreateMainPage lays it out and renders its profitability
        /// chart container to a bitmap, and the balance chart is taken from it through
        /// BalanceChartHelper.
        /// </summary>
        private readonly HtmlTemplate _charts;
        /// <summary>
        /// Rows for the two position tables. A null or empty collection skips that table. The
        /// opened count also decides where the closed table starts and how many rows its first page
        /// holds.
        /// </summary>
        private readonly ObservableCollection<object> _openedPositions;
        private readonly ObservableCollection<object> _closedPositions;
        /// <summary>
        /// _accountInfo and _totalByOpenedPositions are the two bold texts of the opened table's
        /// totals row.
        /// </summary>
        private readonly string _accountInfo;
        private readonly string _totalByOpenedPositions;
        /// <summary>
        /// Per-symbol buy and sell entries, matched by index to _reportOtherSymbols; when one of
        /// these lists is shorter, a zero-amount placeholder with the same symbol fills the gap.
        /// </summary>
        private readonly ObservableCollection<SymbolItemVm> _buySymbolsList;
        private readonly ObservableCollection<SymbolItemVm> _sellSymbolsList;
        private readonly ObservableCollection<SymbolItemVm> _reportOtherSymbols;
        /// <summary>
        /// Text for the boxed list below the symbol table; when null or empty, the box and its
        /// caption are not drawn.
        /// </summary>
        private readonly string _otherSymbols;
        private readonly string _reportSymbolsAmountPercent;

        private PdfDocument _document;
        /// <summary>
        /// Fonts created in CreateMainPage and reused by later pages, AddFooter and FillCell, so
        /// they stay null until the main page has been drawn.
        /// </summary>
        private XFont _font8;
        private XFont _font6;
        private XFont _font11;
        /// <summary>
        /// Page number printed by AddFooter; it is incremented just before each footer is drawn.
        /// </summary>
        private int _currentPage;
        /// <summary>
        /// Pages done so far, passed to ProgressEventArgs together with _progressValue, the
        /// per-page share of progress set by CalculatePagesCount.
        /// </summary>
        private int _finishedPagesCount;
        private double _progressValue;
        private DateTime? _localTime;
        /// <summary>
        /// Set by Stop. Generate and the row loops of both table methods check it and return early,
        /// which leaves the document only partly filled.
        /// </summary>
        private bool _shouldStop;

        /// <summary>
        /// Estimated page count, available right after construction and before Generate, derived
        /// from the row counts and the per-page capacities.
        /// </summary>
        public int PagesCount { get; private set; }
        /// <summary>
        /// TableAlterRowBackground shades alternating rows of the position tables, while
        /// TableRowEvenBackground shades alternating rows of the main-page summary tables.
        /// </summary>
        private static readonly Color TableAlterRowBackground = new Color(243, 243, 243);
        private static readonly Color TableBorder = new Color(155, 155, 155);
        private static readonly Color TableHeaderForeground = new Color(0, 0, 0);
        /// <summary>
        /// Header colors of the main-page summary tables; the positions tables use their own grey
        /// header set in CreatePositionsTable.
        /// </summary>
        private static readonly Color TableHeaderBackground = new Color(200, 200, 200);
        private static readonly Color TableRowEvenBackground = new Color(248, 248, 248);
        /// <summary>
        /// Page margins in points (left, top, right, bottom). Only Left is read: Left plus the
        /// 521-point content width ends close to the 577.9-point right end of the horizontal rules.
        /// </summary>
        private static readonly Thickness DocMargin = new Thickness(56.6, 16, 18, 39);
        /// <summary>
        /// One converter instance shared by every GetScaledValue call.
        /// </summary>
        private static readonly PriceScaleConverter PriceScaleConverter = new PriceScaleConverter();

        /// <summary>
        /// Fetched on first use and then cached, so the document's modification date, the main page
        /// and every footer show the same time.
        /// </summary>
        private DateTime LocalTime => (_localTime ?? (_localTime = _rvm.UserProcessor.SortSolution())).Value;

        /// <summary>
        /// Stores the inputs, builds both column sets, creates the empty PdfDocument and computes
        /// PagesCount. Nothing is drawn until Generate is called.
        /// </summary>
        public PdfReport(ReportsSaveDocumentsVm rvm, HtmlTemplate charts, ObservableCollection<object> openedPositions,
            ObservableCollection<object> closedPositions, string accountInfo, string totalByOpenedPositions,
            ObservableCollection<SymbolItemVm> buySymbolsList, ObservableCollection<SymbolItemVm> sellSymbolsList,
            ObservableCollection<SymbolItemVm> reportOtherSymbols, string otherSymbols, string reportSymbolsAmountPercent)
        {
            _rvm = rvm;

            // Thirteen columns for opened positions; their widths add up to 520.8 points, matching
            // the 521-point render width. With IsIpamm the swap column and the final profit column
            // are hidden, leaving 11, and the commission and pips headers switch to their IPAMM
            // texts.
            _oColumns = new[]
            {
                new Column {Header = Resources.PositionWatchView_GridColumnOrder_Header, Width = 29},
                new Column {Header = Resources.PositionWatchView_GridColumnCreated_Header, Width=61.5},
                new Column {Header = Resources.PositionWatchView_GridColumnDirection_Header, Width=35},
                new Column {Header = Resources.PositionWatchView_LotCaptionPW, Width = 24, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.PositionWatchView_GridColumnSymbol_Header, Width=30},
                new Column {Header = Resources.PositionWatchView_GridColumnOpenPrice_Header, Width = 33, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.PositionWatchView_GridCilumnStopLossCaption_Header, Width = 31.5, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.PositionWatchView_ColumnTakeProfit_Header, Width = 31.5, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.PositionWatchView_CurrentPriceCaptionPW, Width = 62.3, Alignment = ParagraphAlignment.Right},
                new Column
                {
                    Header = _rvm.Reports.IsIpamm
                            ? Resources.PositionWatchView_GridColumnCommission_Ipamm_Header
                            : Resources.PositionWatchView_GridColumnCommission_Header,
                    Width = 45.75,
                    Alignment = ParagraphAlignment.Right
                },
                new Column
                {
                    Header = ResourcesOrderManagement.BaseOperationOrderViewModel_GridColumnOverNightSwap_Header,
                    Width = 45.75, Alignment = ParagraphAlignment.Right,
                    Visible = !_rvm.Reports.IsIpamm
                },
                new Column
                {
                    Header = _rvm.Reports.IsIpamm
                            ? Resources.PositionWatchView_Ipamm_GridColumnProfit_Header
                            : Resources.PositionWatchView_GridColumnPips_Header,
                    Width = 45.75,
                    Alignment = ParagraphAlignment.Right
                },
                new Column
                {
                    Header = Resources.PositionWatchView_GridColumnProfit_Header,
                    Width = 45.75,
                    Alignment = ParagraphAlignment.Right,
                    Visible = !_rvm.Reports.IsIpamm
                }
            };

            // Fourteen columns for closed positions, with close time and close price in place of
            // the current price. With IsIpamm the swap column and the final profit column are
            // hidden, leaving 12, and the commission and pips columns narrow from 37.7 to 34
            // points.
            _cColumns = new[]
            {
                new Column {Header = Resources.PositionWatchView_GridColumnOrder_Header, Width = 29},
                new Column {Header = Resources.PositionWatchView_GridColumnCreated_Header, Width=61.5},
                new Column {Header = Resources.PositionWatchView_GridColumnDirection_Header, Width=35},
                new Column {Header = Resources.PositionWatchView_LotCaptionPW, Width = 24, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.PositionWatchView_GridColumnSymbol_Header, Width = 30},
                new Column {Header = Resources.PositionWatchView_GridColumnOpenPrice_Header, Width = 33, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.PositionWatchView_GridCilumnStopLossCaption_Header, Width = 31.5, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.PositionWatchView_ColumnTakeProfit_Header, Width = 31.5, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.HistoryOrdersView_GridColumnClosed_Header, Width=61.5, Alignment = ParagraphAlignment.Right},
                new Column {Header = Resources.HistoryOrdersView_GridColumnClosePrice_Header, Width = 37.7, Alignment = ParagraphAlignment.Right},
                new Column
                {
                    Header = _rvm.Reports.IsIpamm
                            ? Resources.PositionWatchView_GridColumnCommission_Ipamm_Header
                            : Resources.PositionWatchView_GridColumnCommission_Header,
                    Width = _rvm.Reports.IsIpamm ? 34 : 37.7,
                    Alignment = ParagraphAlignment.Right
                },
                new Column
                {
                    Header = ResourcesOrderManagement.BaseOperationOrderViewModel_GridColumnOverNightSwap_Header,
                    Width = 37.7, Alignment = ParagraphAlignment.Right,
                    Visible = !_rvm.Reports.IsIpamm
                },
                new Column
                {
                    Header = _rvm.Reports.IsIpamm
                            ? Resources.PositionWatchView_Ipamm_GridColumnProfit_Header
                            : Resources.PositionWatchView_GridColumnPips_Header,
                    Width = _rvm.Reports.IsIpamm ? 34 : 37.7,
                    Alignment = ParagraphAlignment.Right
                },
                new Column
                {
                    Header = Resources.PositionWatchView_GridColumnProfit_Header,
                    Width = 37.7, Alignment = ParagraphAlignment.Right,
                    Visible = !_rvm.Reports.IsIpamm
                }
            };

            _charts = charts;
            _openedPositions = openedPositions;
            _closedPositions = closedPositions;
            _accountInfo = accountInfo;
            _totalByOpenedPositions = totalByOpenedPositions;
            _buySymbolsList = buySymbolsList;
            _sellSymbolsList = sellSymbolsList;
            _reportOtherSymbols = reportOtherSymbols;
            _otherSymbols = otherSymbols;
            _reportSymbolsAmountPercent = reportSymbolsAmountPercent;

            // PagesCount is valid as soon as the constructor returns, so a progress display can be
            // sized before Generate runs.
            CreateDocument();
            CalculatePagesCount();
        }

        /// <summary>
        /// Raised once per completed page, on the thread that runs Generate.
        /// </summary>
        public event ProgressChangedEventHandler ProgressChanged;

        /// <summary>
        /// Returns false without drawing anything when ClientTradeProcessor is null, and also
        /// returns false when Stop was called. The main page must come first because it creates the
        /// fonts the table pages and footers use. Each table method adds no pages when its
        /// collection is null or empty.
        /// </summary>
        public bool Generate()
        {
            if (_rvm.ClientTradeProcessor == null) return false;

            CreateMainPage();
            if (_shouldStop) return false;
            
            AddOpenedPositionsTable();
            AddClosedPositionsTable();

            return !_shouldStop;
        }

        /// <summary>
        /// Writes the document as built so far; after a stopped Generate, that can be a partial
        /// report.
        /// </summary>
        public void Save(string savePath)
        {
            _document.Save(savePath);
        }

        /// <summary>
        /// Only raises the flag; drawing halts at the next check, which comes after the main page
        /// or before the next table row.
        /// </summary>
        public void Stop()
        {
            _shouldStop = true;
        }

        /// <summary>
        /// Counts one main page plus, for each non-empty table, one first page and enough
        /// continuation pages of MaxRowsCount rows. For example, 120 opened positions and no closed
        /// ones give 1 + 1 + ceil((120 − 52) / 54) = 1 + 1 + 2 = 4 pages.
        /// </summary>
        private void CalculatePagesCount()
        {
            // Счетчик страниц
            var pageCounter = 1;

            // посчитать сколько страниц занимает таблица с открытыми позициями
            if (_openedPositions != null && _openedPositions.Count > 0)
            {
                pageCounter++;
                // The first opened page takes 52 rows; only the remaining rows need continuation
                // pages.
                int remainRows = _openedPositions.Count - 52;
                if (remainRows > 0)
                    pageCounter += (int)Math.Ceiling((remainRows) / ((double) MaxRowsCount));
            }

            // посчитать сколько страниц занимает таблица с закрытыми позициями
            if (_closedPositions != null && _closedPositions.Count > 0)
            {
                pageCounter++;
                // The first closed page takes 52 rows after an opened table, but only 50 when it
                // must also carry the no-opened-positions title line.
                int remainRows = _closedPositions.Count - (_openedPositions != null && _openedPositions.Count > 0 ? 52 : 50);
                if (remainRows > 0)
                    pageCounter += (int)Math.Ceiling((remainRows) / ((double) MaxRowsCount));
            }

            PagesCount = pageCounter;
            // Progress per page is scaled to 0.99 of the total; with 4 pages, each finished page
            // adds 0.2475.
            _progressValue = 0.99 / pageCounter;
        }

        /// <summary>
        /// A rendered WPF bitmap as a PDF image (PNG-encoded).
        /// </summary>
        private static XImage ToXImage(BitmapSource bitmap)
        {
            // The PNG bytes are kept in an array, and the factory returns a fresh MemoryStream
            // over them each time XImage asks for the data, so the image can be read more than
            // once.
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            var png = new System.IO.MemoryStream();
            encoder.Save(png);
            var bytes = png.ToArray();
            return XImage.FromStream(() => new System.IO.MemoryStream(bytes));
        }

        private double GetPoints(double pixels)
        {
            // Converts WPF device-independent pixels (96 per inch) to PDF points (72 per inch);
            // for example, 695.5 pixels become 521.6 points.
            return pixels * .75;
        }

        /// <summary>
        /// Layout of one positions-table column; when Visible is false, the column is dropped and
        /// its Width is shared among the visible ones.
        /// </summary>
        private sealed class Column
        {
            public string Header;
            public ParagraphAlignment Alignment;
            public double Width;
            public bool Visible = true;
        }

        public sealed class ProgressEventArgs : EventArgs
        {
            public ProgressEventArgs(int finishedPagesCount, double progressValue)
            {
                FinishedPagesCount = finishedPagesCount;
                // Progress is the per-page share multiplied by the finished page count; with a
                // share of 0.2475, two finished pages report 0.495.
                Progress = progressValue * finishedPagesCount;
            }

            public double Progress { get; private set; }
            public int FinishedPagesCount { get; private set; }
        }

        public delegate void ProgressChangedEventHandler(object sender, ProgressEventArgs e);

        /// <summary>
        /// Registers an ImageSharp-based image source for MigraDocCore only if none is set yet;
        /// this is a process-wide setting. It then creates the PdfDocument and fills in its
        /// metadata and permission flags.
        /// </summary>
        private void CreateDocument()
        {
            // PdfSharpCore reads images through ImageSharp.
            if (MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.ImageSourceImpl == null)
                MigraDocCore.DocumentObjectModel.MigraDoc.DocumentObjectModel.Shapes.ImageSource.ImageSourceImpl = new PdfSharpCore.Utils.ImageSharpImageSource<SixLabors.ImageSharp.PixelFormats.Rgba32>();

            // Create a new PDF document
            _document = new PdfDocument();

            // Укажем время последнего изменения/редактирования документа
            _document.Info.Title = ResourcesReports.PdfReport_MainPage_Title + " " + _rvm.AccountNumber;

            // Uses the cached LocalTime, the same value printed on the pages.
            _document.Info.ModificationDate = LocalTime;

            // Создатель документа указать программу из ката
            // которой доступен PDF-файл
            // В принципе здесь можно указывать что угодно
            _document.Info.Creator = "garsaVik Marketplace";

            _document.Info.Author = "Example Brokerage Company";

            // И закрываем, что можно сделать так
            _document.SecuritySettings.PermitModifyDocument = false;
            _document.SecuritySettings.PermitExtractContent = false;
            _document.SecuritySettings.PermitAssembleDocument = false;
            _document.SecuritySettings.PermitAnnotations = false;
            _document.SecuritySettings.PermitAccessibilityExtractContent = false;
            _document.SecuritySettings.PermitFormsFill = false;
        }

        /// <summary>
        /// Draws page 1 directly with XGraphics: header, account info, three MigraDoc summary
        /// tables, two chart bitmaps, the symbol volume table, the optional other-symbols box and
        /// the footer. Fixed y coordinates are in points from the top of the page. Everything below
        /// the info block is shifted by delta when a testing report adds its extra lines.
        /// </summary>
        private void CreateMainPage()
        {
            PdfPage page = _document.AddPage();
            page.Size = BasePageSize;
            using (XGraphics gfx = XGraphics.FromPdfPage(page))
            {
                //Заливка фона
                gfx.MUH = PdfFontEncoding.Unicode;
                // Paints a white background over the whole page before anything else is drawn.
                gfx.DrawRectangle(XBrushes.White, 0, 0, page.Width, page.Height);

                XTextFormatter tf = new XTextFormatter(gfx);
                XPdfFontOptions option = new XPdfFontOptions(PdfFontEncoding.Unicode);
                XFont fBigTitleText = new XFont("Verdana", 18, XFontStyle.Regular, option);
                XFont fBigText = new XFont("Verdana", 12, XFontStyle.Regular, option);
                // These three fonts are kept in fields because later pages, AddFooter and FillCell
                // need them; any table page drawn before this point would find them null.
                _font11 = new XFont("Verdana", 11, XFontStyle.Regular, option);
                XFont fSmallText = _font8 = new XFont("Verdana", 8, XFontStyle.Regular, option);
                XFont fSmallerText = new XFont("Verdana", 7, XFontStyle.Regular, option);
                _font6 = new XFont("Verdana", 6, XFontStyle.Regular, option);

                // The logo is read from the images folder under the application base directory.
                var imagesFolder = AppDomain.CurrentDomain.BaseDirectory + @"\reports\html-template\images\";

                // Logo placed at the top-left margin, 104 by 44.5 points.
                gfx.DrawImage(XImage.FromFile(imagesFolder + "logo-text.png"), DocMargin.Left - 1.5, DocMargin.Top - 2.8, 104, 44.5);

                // One XTextFormatter is reused for the whole page. Its Alignment stays as last
                // set, so each block of text sets it before drawing.
                tf.Alignment = XParagraphAlignment.Center;
                tf.DrawString(ResourcesReports.PdfReport_MainPage_Header, fBigTitleText, XBrushes.Black,
                              new XRect(DocMargin.Left, 37.5, 521, 0));

                tf.Alignment = XParagraphAlignment.Right;
                tf.DrawString("garsaVik Marketplace", fBigText, XBrushes.Black,
                              new XRect(DocMargin.Left, 43.7, 521, 0));

                tf.DrawString(ResourcesReports.PdfReport_MainPage_Header_AccoutType + ": " + _rvm.AccountTypeName,
                              fSmallerText, XBrushes.Black,
                              new XRect(DocMargin.Left, 58.2, 521, 0));

                // Two accent rules, 3 and 1.5 points thick, run under the header from the left
                // margin to 577.9 points.
                gfx.DrawLine(new XPen(XColor.FromArgb(108, 141, 191), 3), DocMargin.Left, 73, 577.9,
                             73);
                gfx.DrawLine(new XPen(XColor.FromArgb(108, 141, 191), 1.5), DocMargin.Left, 77, 577.9,
                             77);

                tf.Alignment = XParagraphAlignment.Left;
                tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_Formed + ": " + LocalTime.ToString(DateFormat), fSmallText,
                    XBrushes.Black, new XRect(DocMargin.Left, 81.5, 521, 0));

                // In IPAMM mode this line shows a different label and the balance with no
                // decimals. Otherwise it uses two decimals, e.g. 1234.5 becomes "1,234.50" under
                // en-US.
                tf.DrawString((_rvm.Reports.IsIpamm 
                        ? Resources.DatePeriod_Intervals_IPamm4Weeks
                        : ResourcesReports.PdfReport_MainPage_Info_Balance) + ": " +
                    string.Format(_rvm.Reports.IsIpamm ? "{0:N0}" : "{0:N2}", _rvm.Balance), fSmallText,
                    XBrushes.Black, new XRect(DocMargin.Left, 95.5, 521, 0));

                // The name and trade-result lines sit in a second column 180 points right of the
                // margin; the account number is right-aligned on the first info line.
                tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_Name + ": " + _rvm.UserProcessor.Fio, fSmallText,
                    XBrushes.Black, new XRect(DocMargin.Left + 180, 81.5, 521, 0));

                tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_ResultOfTrade + ": " +
                    (_rvm.Reports.IsFullResultOfTrade ? Resources.Popups_SaveReportView_DispalyResultOfTradeFull : Resources.Popups_SaveReportView_DispalyResultOfTradeNotFull), fSmallText,
                    XBrushes.Black, new XRect(DocMargin.Left + 180, 95.5, 521, 0));


                tf.Alignment = XParagraphAlignment.Right;
                tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_AccountNumber + ": " + _rvm.AccountNumber,
                              fSmallText,
                              XBrushes.Black, new XRect(DocMargin.Left, 81.5, 521, 0));

                gfx.DrawLine(new XPen(XColor.FromArgb(108, 141, 191), 0.75),
                             DocMargin.Left, 107, 577.9, 107);

                // Vertical shift for everything below the info block: 0 normally, and 28 when the
                // testing-report lines (strategy name, period, modeling type) are added.
                int delta = 0;
                if (_rvm.IsTestingReport)
                {
                    delta = 28;

                    tf.Alignment = XParagraphAlignment.Left;
                    // With delta 28, the strategy line lands at y 109.5, the period and
                    // modeling-type line at 123.5, and the extra rule at 135.
                    tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_Strategy_Name + " : " + _rvm.StrategyName, fSmallText,
                        XBrushes.Black, new XRect(DocMargin.Left, 95.5 + delta - 14, 521, delta));

                    string d = string.Format("{0} - {1}",
                        _rvm.TradeVm.ReportsToolBarVm.From, _rvm.TradeVm.ReportsToolBarVm.To);

                    tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_Testing_Period + " : " + d, fSmallText,
                        XBrushes.Black, new XRect(DocMargin.Left, 95.5 + delta, 521, delta));

                    tf.Alignment = XParagraphAlignment.Right;
                    tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_ModelingType + " : " + _rvm.ModelingType,
                                  fSmallText,
                                  XBrushes.Black, new XRect(DocMargin.Left, 95.5 + delta, 521, delta));

                    gfx.DrawLine(new XPen(XColor.FromArgb(108, 141, 191), 0.75),
                             DocMargin.Left, 107 + delta, 577.9, 107 + delta);
                }

                // A separate MigraDoc document only builds the summary tables. MigraDoc does not
                // paginate them; they are rendered one by one onto this page with RenderObject
                // further down.
                var doc = new Document();

                // Get the predefined style Normal.
                Style style = doc.Styles["Normal"];

                // Because all styles are derived from Normal, the next line changes the 
                // font of the whole document. Or, more exactly, it changes the font of
                // all styles and paragraphs that do not redefine the font.
                style.Font.Name = "Verdana";

                // Create a new style called Table based on style Normal
                style = doc.Styles.AddStyle("Table", "Normal");
                // Summary tables use 8-point text; the positions tables use the 6-point Table
                // style from SetMigraDocStylesForTables.
                style.Font.Size = 8;
                style.Font.Color = new Color(75, 75, 75);

                // Each MigraDoc document needs at least one section.
                Section section = doc.AddSection();

                // Create the item table
                Table reportsTable = section.AddTable();
                reportsTable.Style = "Table";
                reportsTable.Borders.Color = TableBorder;
                reportsTable.Borders.Width = 0.8;
                reportsTable.Rows.Height = 12;
                reportsTable.Rows.VerticalAlignment = VerticalAlignment.Center;

                // Criterion table with name, profit (blue) and loss (red) columns, 521 points in
                // total, the full content width.
                reportsTable.AddColumn(260.5);
                MigraDocCore.DocumentObjectModel.Tables.Column column = reportsTable.AddColumn(135.25);
                column.Format.Alignment = ParagraphAlignment.Right;
                column.Format.Font.Color = new Color(46, 117, 190);
                column = reportsTable.AddColumn(125.25);
                column.Format.Alignment = ParagraphAlignment.Right;
                column.Format.Font.Color = new Color(229, 0, 0);

                Row row = reportsTable.AddRow();
                row.HeadingFormat = true;
                row.Format.Font.Color = TableHeaderForeground;
                row.Format.Font.Bold = true;
                row.Shading.Color = TableHeaderBackground;
                row.Cells[0].AddParagraph(Resources.ReportsView_Criterion);
                row.Cells[1].AddParagraph(Resources.ReportsView_GridColumnProfit_Header);
                row.Cells[2].AddParagraph(Resources.ReportsView_Loss);
                bool withShading = false;
                // A row whose profit has a non-zero ColumnSpan merges the profit cell over the
                // loss cell and centers it. Such a row gets no loss text, no shading and does not
                // advance the alternation.
                foreach (var trade in _rvm.Reports.ReportsTableVm.CriterionPdf)
                {
                    row = reportsTable.AddRow();
                    row.Cells[0].AddParagraph(trade.Name);
                    Paragraph profit = row.Cells[1].AddParagraph(trade.Profit.ToString());
                    // Suffix text, if any, is appended to the value in the Table style.
                    if (trade.Profit.Suffix != null) profit.AddFormattedText(trade.Profit.Suffix.ToString(), "Table");
                    if (trade.Profit.ColumnSpan != 0)
                    {
                        row.Cells[1].MergeRight = 1;
                        profit.Format.Alignment = ParagraphAlignment.Center;
                        profit.Style = "Table";
                    }

                    if (trade.Profit.ColumnSpan == 0)
                    {
                        Paragraph loss = row.Cells[2].AddParagraph(trade.Loss.ToString());
                        if (trade.Loss.Suffix != null) loss.AddFormattedText(trade.Loss.Suffix.ToString(), "Table");
                        withShading = !withShading;
                        if (withShading) row.Shading.Color = TableRowEvenBackground;
                    }
                }

                // Create the item table
                Table reportsTable2 = section.AddTable();
                reportsTable2.Style = "Table";
                reportsTable2.Borders.Color = TableBorder;
                reportsTable2.Borders.Width = 0.8;
                reportsTable2.Rows.Height = 12;
                reportsTable2.Rows.VerticalAlignment = VerticalAlignment.Center;

                // Two side-by-side tables of 258.5 points each (154 + 104.5 and 133.25 + 125.25),
                // rendered 262.5 points apart, which leaves a 4-point gap between them.
                reportsTable2.AddColumn(154);
                column = reportsTable2.AddColumn(104.5);
                column.Format.Alignment = ParagraphAlignment.Right;
                column.Format.Font.Color = new Color(46, 117, 190);

                row = reportsTable2.AddRow();
                row.HeadingFormat = true;
                row.Format.Font.Color = TableHeaderForeground;
                row.Format.Font.Bold = true;
                row.Shading.Color = TableHeaderBackground;
                row.Cells[0].AddParagraph(_rvm.Reports.IsIpamm
                    ? ResourcesReports.ReportsViewModel_ParamsStatistic_Ipamm_Print
                    : ResourcesReports.ReportsViewModel_ParamsStatistic);
                row.Cells[1].AddParagraph(Resources.ReportsView_Value);
                withShading = false;
                foreach (var item in _rvm.Reports.ReportsTableVm.ResultOfTrade)
                {
                    row = reportsTable2.AddRow();
                    row.Cells[0].AddParagraph(item.Name);
                    // Values are formatted with PriceFormat; rows flagged IsRed switch the value
                    // cell from the column's blue to red.
                    var c = row.Cells[1].AddParagraph(string.Format(PriceFormat, item.Value));
                    c.Format.LeftIndent = Unit.Zero;
                    if (item.IsRed)
                    {
                        row.Cells[1].Format.Font.Color = new Color(229, 0, 0);
                    }

                    withShading = !withShading;
                    if (withShading) row.Shading.Color = TableRowEvenBackground;
                }

                // Create the item table
                Table reportsTable3 = section.AddTable();
                reportsTable3.Style = "Table";
                reportsTable3.Borders.Color = TableBorder;
                reportsTable3.Borders.Width = 0.8;
                reportsTable3.Rows.Height = 12;
                reportsTable3.Rows.VerticalAlignment = VerticalAlignment.Center;

                reportsTable3.AddColumn(133.25);
                column = reportsTable3.AddColumn(125.25);
                column.Format.Alignment = ParagraphAlignment.Right;
                column.Format.Font.Color = new Color(46, 117, 190);

                row = reportsTable3.AddRow();
                row.HeadingFormat = true;
                row.Format.Font.Color = TableHeaderForeground;
                row.Format.Font.Bold = true;
                row.Shading.Color = TableHeaderBackground;
                row.Cells[0].AddParagraph(ResourcesReports.ReportsViewModel_ParamsAnalitics);
                row.Cells[1].AddParagraph(Resources.ReportsView_Value);
                withShading = false;
                // Runs one iteration past the list, so the table ends with an extra row of "-"
                // placeholders; 5 indicators produce 6 data rows.
                for (int i = 0; i < _rvm.Reports.ReportsTableVm.AnaliticalTradeIndicatorsPrint.Count + 1; i++)
                {
                    string name;
                    object value;
                    if (i >= _rvm.Reports.ReportsTableVm.AnaliticalTradeIndicatorsPrint.Count)
                    {
                        name = "-";
                        value = "-";
                    }
                    else
                    {
                        var item = _rvm.Reports.ReportsTableVm.AnaliticalTradeIndicatorsPrint[i];
                        name = item.Name;
                        value = item.Value;
                    }

                    if (i >= _rvm.Reports.ReportsTableVm.AnaliticalTradeIndicatorsPrint.Count)
                    {
                        name = "-";
                        value = "-";
                    }

                    row = reportsTable3.AddRow();
                    row.Cells[0].AddParagraph(name);
                    var c = row.Cells[1].AddParagraph(string.Format(PriceFormat, value));
                    c.Format.LeftIndent = Unit.Zero;
                    withShading = !withShading;
                    if (withShading) row.Shading.Color = TableRowEvenBackground;
                }

                // Lays the chart template out at a 695-pixel width with unbounded height, and the
                // profitability chart container at 695 × 165, so the container has a final size
                // before it is rendered.
                _charts.Main.Width = 695;
                _charts.ProfitabilityOfTradingChartContainer.Height = 165;

                _charts.Measure(new Size(695, double.MaxValue));
                _charts.Arrange(new Rect(new Size(695, double.MaxValue)));
                _charts.UpdateLayout();
                _charts.ProfitabilityOfTradingChartContainer.Measure(new Size(695, 165));
                _charts.ProfitabilityOfTradingChartContainer.Arrange(new Rect(new Size(695, 165)));
                _charts.ProfitabilityOfTradingChartContainer.UpdateLayout();

                // *** Render to Image ***
                // set a dpi to ensure we have a high quality image
                ScaleTransform a = new ScaleTransform(3.125, 3.125);
                _charts.ProfitabilityOfTradingChartContainer.LayoutTransform = a;
                RenderTargetBitmap image = new RenderTargetBitmap(2171, 515, 300, 300, PixelFormats.Pbgra32);
                image.Render(_charts.ProfitabilityOfTradingChartContainer);
                // Drawn 521.6 by 123.75 points (695.5 and 165 pixels through GetPoints) at y 336
                // plus delta.
                gfx.DrawImage(ToXImage(image), DocMargin.Left, 336 + delta, GetPoints(695.5), GetPoints(165));

                // The balance chart comes from the helper at 696 × 189 and 300 DPI. It is placed
                // at y 464 plus delta and is 141.75 points high.
                var balanceChartRenderTarget =  BalanceChartHelper.GetAsImage(_charts, 696, 189, 300);
                gfx.DrawImage(ToXImage(balanceChartRenderTarget), DocMargin.Left, 464 + delta, GetPoints(695.5), GetPoints(189));

                // One entry per item of _reportOtherSymbols: that item, then the buy and sell
                // items at the same index. When either list is shorter, a new item with the same
                // symbol and the shared zero amount stands in, so each inner list has exactly
                // three items.
                var symbols = new List<List<SymbolItemVm>>();
                var emptyAmount = new AmountWithWidthVm {Value = 0};
                for (int i = 0; i < _reportOtherSymbols.Count(); i++)
                {
                    var buy = i >= _buySymbolsList.Count
                        ? new SymbolItemVm {Symbol = _reportOtherSymbols[i].Symbol, Amount = emptyAmount}
                        : _buySymbolsList[i];
                    var sel = i >= _sellSymbolsList.Count
                        ? new SymbolItemVm { Symbol = _reportOtherSymbols[i].Symbol, Amount = emptyAmount}
                        : _sellSymbolsList[i];

                    symbols.Add(new List<SymbolItemVm> { _reportOtherSymbols[i], buy, sel });
                }

                // Bar colors for the three amount columns, indexed by the item's position in each
                // inner list.
                var ax2Colors = new List<Color>
                {
                    new Color(37, 166, 242),
                    new Color(87, 204, 75),
                    new Color(240, 143, 30)
                };

                // The symbol table is added to the same section and rendered further down; its
                // caption is drawn now, at y 607 plus delta.
                var amountSymbolsTable = CreateSymbolAmountTable(section, symbols, ax2Colors);
                tf.Alignment = XParagraphAlignment.Left;
                tf.DrawString(ResourcesReports.PdfReport_MainPage_Symbols_AllPositions, fSmallText,
                    XBrushes.Black, new XRect(DocMargin.Left, 607 + delta, 174, delta));

                // Create a renderer, pass the document-object model to it, prepare (layout) all pages and 
                // print single pages with the visible printing area of the media printable area.
                var renderer = new DocumentRenderer(doc);
                // PrepareDocument has to run after all tables are added to the section and before
                // any RenderObject call.
                renderer.PrepareDocument();
                // The criterion table starts just under the info rule (107 + 2.3 plus delta). The
                // two half-width tables follow below it, at its height from RenderSize plus a
                // 3.8-point gap, so a longer criterion list pushes them down.
                double offset = 109.3 + delta;
                renderer.RenderObject(gfx, DocMargin.Left, offset, 521, reportsTable);
                var reportsTableSize = renderer.RenderSize();
                offset += reportsTableSize.Height + 3.8;
                renderer.RenderObject(gfx, DocMargin.Left, offset, 258.5, reportsTable2);
                renderer.RenderObject(gfx, DocMargin.Left + 262.5, offset, 258.5, reportsTable3);
                // The symbol table sits at a fixed y of 617 plus delta, however tall the summary
                // tables turned out.
                renderer.RenderObject(gfx, DocMargin.Left, 617 + delta, 156, amountSymbolsTable);

                // The other-symbols box only appears when there is text for it. It is a
                // grey-filled rectangle at y 751 plus delta, with the text inset about 3.8 points
                // from its left edge.
                if (!string.IsNullOrEmpty(_otherSymbols))
                {
                    tf.DrawString(ResourcesReports.PdfReport_MainPage_Symbols_OtherSymbols + " " + _reportSymbolsAmountPercent + ":", fSmallText,
                    XBrushes.Black, new XRect(DocMargin.Left + 2.5, 740.3 + delta, 521, delta));

                    var othersSymbolsTable = new XRect(DocMargin.Left, 751 + delta, 521, 31.5 + delta);
                    var rc2 = new XRect(othersSymbolsTable.Left + 3.8, othersSymbolsTable.Top + 1.5 + delta, othersSymbolsTable.Width - 7.4, othersSymbolsTable.Height - 3 + delta);

                    gfx.DrawRectangle(new XPen(XColor.FromArgb(158, 158, 158), 1), new XSolidBrush(XColor.FromArgb(241, 241, 241)), othersSymbolsTable);
                    tf.DrawString(_otherSymbols, fSmallText,
                        new XSolidBrush(XColor.FromArgb(75, 75, 75)), rc2);
                }

                // Page 1 gets its number and footer while gfx is still open; the progress event
                // fires after gfx is disposed.
                _currentPage++;
                AddFooter(gfx);
            }

            OnProgressChanged(new ProgressEventArgs(++_finishedPagesCount, _progressValue));
        }

        /// <summary>
        /// Positions tables use a 6-point Table style; CreatePositionsTable then sets each table's
        /// own font to 5.5 points.
        /// </summary>
        private void SetMigraDocStylesForTables(Document doc)
        {
            Style style = doc.Styles["Normal"];
            style.Font.Name = "Verdana";
            style = doc.Styles.AddStyle("Table", "Normal");
            style.Font.Size = 6;
            style.Font.Color = new Color(75, 75, 75);
        }

        /// <summary>
        /// Clears the section first, so the current page's table is the only element in it when the
        /// renderer prepares the document. Hidden column widths are spread evenly over the visible
        /// columns to keep the total width; in IPAMM mode the opened table hides 45.75 + 45.75 =
        /// 91.5 points, adding about 8.32 to each of its 11 visible columns.
        /// </summary>
        private static Table CreatePositionsTable(Section section, IList<Column> columns)
        {
            // clear section for subsequential pages
            section.Elements.Clear();

            // Create the item table
            Table reportsTable = section.AddTable();
            reportsTable.Style = "Table";
            reportsTable.Borders.Color = TableBorder;
            reportsTable.Borders.Width = 0.8;
            reportsTable.Rows.Height = 12;
            reportsTable.Rows.VerticalAlignment = VerticalAlignment.Center;
            reportsTable.LeftPadding = 1.5;
            reportsTable.RightPadding = 1.5;
            reportsTable.Format.Font.Size = 5.5;

            double remained = columns.Where(column => !column.Visible).Sum(column => column.Width);
            remained = remained / columns.Count(column => column.Visible);

            foreach (Column column in columns.Where(column => column.Visible))
            {
                reportsTable.AddColumn(column.Width + remained).Format.Alignment = column.Alignment;
            }

            // Header row holding only the headers of visible columns, in order, so the cell
            // indexes used later count visible columns.
            Row row = reportsTable.AddRow();
            row.Shading.Color = new Color(225, 225, 225);
            row.HeadingFormat = true;
            row.Format.Font.Color = Colors.Black;
            int column2 = 0;
            foreach (Column column in columns.Where(column => column.Visible))
            {
                row.Cells[column2++].AddParagraph(column.Header);
            }

            return reportsTable;
        }

        /// <summary>
        /// Fills the opened-positions table row by row, starting a new page and a fresh table after
        /// 52 rows on the first page and 54 on later ones. A full page is rendered at y 36 only
        /// when the next row needs a new page; the last page is rendered after the totals row is
        /// appended. One DocumentRenderer and one section are reused, and the section is cleared
        /// for each new table.
        /// </summary>
        private void AddOpenedPositionsTable()
        {
            XGraphics gfx = null;
            if (_openedPositions == null || _openedPositions.Count == 0) return;

            var doc = new Document();
            var renderer = new DocumentRenderer(doc);

            SetMigraDocStylesForTables(doc);

            // Each MigraDoc document needs at least one section.
            Section section = doc.AddSection();

            // Create the item table
            Table reportsTable = null;

            var widthConverter = new PositionMergeableCellValueConverter { ConverterParameter = 4 };
            // The status converter gets "opened", or "opened|short" in IPAMM mode; the width
            // converter gets 4 as its parameter.
            var statusConverter = new PositionOrderStatusConverter { ConverterParameter = _rvm.Reports.IsIpamm ? "opened|short" : "opened" };

            bool draw = true;
            bool withShading = false;
            // Number of pages of this table already rendered; 0 means the page being filled is the
            // first one, which holds 52 rows.
            int tableAlors = 0;
            foreach (object position in _openedPositions)
            {
                // Checked before every row, so Stop takes effect within one row.
                if (_shouldStop) return;

                object priceScale = null;
                // PriceScale is only read for ActivePositionViewModel rows; other rows pass null
                // to the price converter.
                if (position is ActivePositionViewModel) priceScale = DataHelper.ExGetPropValue(position, "InstrumentVm.PriceScale");

                if (draw)
                {
                    // The previous page's table is complete, so it is rendered, numbered and given
                    // its footer before the next page is created.
                    if (reportsTable != null) 
                    {
                        renderer.PrepareDocument();
                        renderer.RenderObject(gfx, DocMargin.Left, 36, 521, reportsTable);
                        _currentPage++;
                        AddFooter(gfx);

                        OnProgressChanged(new ProgressEventArgs(++_finishedPagesCount, _progressValue));

                        tableAlors++;
                    }

                    draw = false;
                    PdfPage page = _document.AddPage();
                    page.Size = BasePageSize;
                    // Each page needs its own XGraphics, so the previous one is disposed before a
                    // new one is opened on the new A4 page.
                    if (gfx != null) gfx.Dispose();
                    gfx = XGraphics.FromPdfPage(page);
                    gfx.MUH = PdfFontEncoding.Unicode;

                    // Fill background
                    gfx.DrawRectangle(XBrushes.White, 0, 0, gfx.PdfPage.Width, gfx.PdfPage.Height);

                    // The section title only appears on the table's first page, at y 22 above the
                    // table.
                    if (reportsTable == null)
                    {
                        gfx.DrawString(ResourcesReports.PdfReport_OpenedPositions_Title + ":", _font11, XBrushes.Black, DocMargin.Left, 22);
                    }

                    reportsTable = CreatePositionsTable(section, _oColumns);
                }

                Row row = reportsTable.AddRow();

                // Rows.Count includes the header row, hence the − 1. When the page is full, draw
                // is set so that the next position opens a new page; the row just added stays on
                // this page.
                if (reportsTable.Rows.Count - 1 == (tableAlors == 0 ? 52 : MaxRowsCount))
                    draw = true;

                // Rows implementing IRowAlternationIndex toggle the shading only when
                // IncreaseAlternationIndex is true, so related rows share a background; other rows
                // alternate one by one.
                var alterable = position as IRowAlternationIndex;
                if (alterable != null)
                {
                    if (alterable.IncreaseAlternationIndex) withShading = !withShading;
                }
                else
                    withShading = !withShading;

                if (withShading) row.Shading.Color = TableAlterRowBackground;
                int c = 0;

                row.Cells[c++].AddParagraph(DataHelper.ExGetPropValue(position, "Number").ToString());
                var val = DataHelper.ExGetPropValue(position, "DateCreated");
                // A MergeableString date marks a row that holds one text line. The cell at column
                // 1 merges right over 11 cells normally (through the last column) or 8 in IPAMM
                // mode, and FillCell trims the text to fit.
                if (val is MergeableString)
                {
                    var str = val.ToString();
                    row.Cells[c].MergeRight = _rvm.Reports.IsIpamm ? 8 : 11;
                    row.Cells[c].Format.Alignment = ParagraphAlignment.Left;
                    FillCell(gfx, row, 1, str);
                }
                else
                {
                    // The date is formatted with DateFormat, and lots get two fixed decimals.
                    row.Cells[c++].AddParagraph(string.Format("{0:" + DateFormat + "}", val));
                    row.Cells[c++].AddParagraph(DataHelper.ExGetPropValue(position, "ExecutionRuleInfo").ToString());

                    row.Cells[c++].AddParagraph(string.Format("{0:F2}", DataHelper.ExGetPropValue(position, "Lots")));
                    row.Cells[c++].AddParagraph(DataHelper.ExGetPropValue(position, "InstrumentVm.Symbol").ToString());
                    // Prices go through PriceScaleConverter together with the row's price scale.
                    row.Cells[c++].AddParagraph(GetScaledValue(position, "OpenPrice", priceScale));
                    row.Cells[c++].AddParagraph(GetScaledValue(position, "StopLoss", priceScale));
                    row.Cells[c++].AddParagraph(GetScaledValue(position, "TakeProfit", priceScale));
                    row.Cells[c++].AddParagraph(GetScaledValue(position, "CurrentPrice", priceScale));

                    string orderStatusName = statusConverter.Convert(position, typeof(object), statusConverter.ConverterParameter,
                        CultureInfo.CurrentCulture).ToString();

                    // swap, status, commission
                    var mergeCellValue = widthConverter.Convert(position, typeof(object), widthConverter.ConverterParameter,
                        CultureInfo.CurrentCulture);
                    // When the width converter returns a span above 1, outside IPAMM mode the
                    // status cell is merged right over span − 1 cells.
                    var isMerged = mergeCellValue as IMergeableCellValue;
                    if (isMerged != null && isMerged.ColumnSpan > 1)
                    {
                        if (!_rvm.Reports.IsIpamm)
                        {
                            row.Cells[c].MergeRight = isMerged.ColumnSpan - 1;
                        }
                        else
                        {
                            row.Cells[c++].AddParagraph(orderStatusName);
                        }
                    }

                    row.Cells[c++].AddParagraph(orderStatusName);

                    // Swap (two decimals) and pips (no decimals) are only written outside IPAMM
                    // mode, matching the columns hidden there.
                    if (!_rvm.Reports.IsIpamm)
                    {
                        row.Cells[c++].AddParagraph(string.Format("{0:N2}",
                            DataHelper.ExGetPropValue(position, "OverNight")));
                        row.Cells[c++].AddParagraph(string.Format("{0:N0}",
                            DataHelper.ExGetPropValue(position, "Pips")));
                    }

                    // Profit goes into cell c, with no decimals in IPAMM mode and two otherwise;
                    // in IPAMM mode it is left out when the converter span was above 1.
                    if (!(_rvm.Reports.IsIpamm && _rvm.Reports.IsIpamm && isMerged != null && isMerged.ColumnSpan > 1))
                    {
                        var format = _rvm.Reports.IsIpamm ? "0" : "2";
                        row.Cells[c].AddParagraph(string.Format("{0:N" + format + "}",
                            DataHelper.ExGetPropValue(position, "Profit")));
                    }
                }
            }

            // The totals row is appended to the last page's table. Cell 0 merges through cell 11
            // (through cell 9 in IPAMM mode) for the account info, and the total goes in the last
            // column, index 12 or 10. The right borders of cell 0 and of cell 11 or 9 are hidden.
            Row totalRow = reportsTable.AddRow();

            var dy = _rvm.Reports.IsIpamm ? 9 : 11;
            totalRow.Cells[0].MergeRight = dy;
            totalRow.Cells[0].Borders.Right.Visible = false;
            totalRow.Cells[dy++].Borders.Right.Visible = false;
            Paragraph p = totalRow.Cells[0].AddParagraph(_accountInfo);
            p.Format.Font.Bold = true;
            p = totalRow.Cells[dy].AddParagraph(_totalByOpenedPositions);
            p.Format.Font.Bold = true;

            // The last page is rendered here because the loop only renders a page when another one
            // follows it.
            renderer.PrepareDocument();
            renderer.RenderObject(gfx, DocMargin.Left, 36, 521, reportsTable);

            _currentPage++;
            AddFooter(gfx);

            // gfx is disposed only after the footer, which draws on it.
            if (gfx != null) gfx.Dispose();

            OnProgressChanged(new ProgressEventArgs(++_finishedPagesCount, _progressValue));
        }

        /// <summary>
        /// Y position of a closed-table page: 50 on its first page when no opened table came before
        /// (two title lines above it), 32 on a first page that follows opened positions, and 22 on
        /// later pages.
        /// </summary>
        private int GetTableOffset(int index)
        {
            return index == 0 
                ? (_openedPositions == null || _openedPositions.Count == 0
                    ? 50
                    : 32)
                : 22;
        }

        /// <summary>
        /// Passes the raw field value and the price scale to the converter as a two-element values
        /// array and returns the converter's result as text.
        /// </summary>
        private string GetScaledValue(object position, string fieldName, object priceScale)
        {
            return PriceScaleConverter.Convert(
                new[]
                    {
                        DataHelper.ExGetPropValue(position, fieldName),
                        priceScale
                    }, typeof(string), null, null).ToString();
        }

        /// <summary>
        /// Uses the same paging scheme as AddOpenedPositionsTable, with the closed-position
        /// columns. When there are no opened positions, its first page also carries the
        /// opened-positions title with its _No text; this costs two rows (50 instead of 52) and
        /// moves the table down to y 50. A new DocumentRenderer is created for every rendered page.
        /// </summary>
        private void AddClosedPositionsTable()
        {
            if (_closedPositions == null || _closedPositions.Count == 0) return;

            XGraphics gfx = null;
            var doc = new Document();

            SetMigraDocStylesForTables(doc);

            // Each MigraDoc document needs at least one section.
            Section section = doc.AddSection();

            // Create the item table
            Table reportsTable = null;

            var widthConverter = new PositionMergeableCellValueConverter { ConverterParameter = 4 };
            // The status converter gets "closed", or "closed|short" in IPAMM mode.
            var statusConverter = new PositionOrderStatusConverter { ConverterParameter = _rvm.Reports.IsIpamm ? "closed|short" : "closed" };

            bool draw = true;
            bool withShading = false;
            int tableAlors = 0;
            foreach (object position in _closedPositions)
            {
                if (_shouldStop) return;

                object priceScale = null;
                // PriceScale is only read for ClosedPositionViewModel rows.
                if (position is ClosedPositionViewModel) priceScale = DataHelper.ExGetPropValue(position, "InstrumentVm.PriceScale");

                if (draw)
                {
                    if (reportsTable != null)
                    {
                        // A new renderer per page, prepared while the section holds only this
                        // page's table.
                        var renderer = new DocumentRenderer(doc);
                        renderer.PrepareDocument();
                        renderer.RenderObject(gfx, DocMargin.Left, GetTableOffset(tableAlors), 521, reportsTable);

                        _currentPage++;
                        AddFooter(gfx);

                        OnProgressChanged(new ProgressEventArgs(++_finishedPagesCount, _progressValue));

                        tableAlors++;
                    }

                    draw = false;
                    PdfPage page = _document.AddPage();
                    page.Size = BasePageSize;
                    if (gfx != null) gfx.Dispose();
                    gfx = XGraphics.FromPdfPage(page);
                    gfx.MUH = PdfFontEncoding.Unicode;

                    // Fill background
                    gfx.DrawRectangle(XBrushes.White, 0, 0, gfx.PdfPage.Width, gfx.PdfPage.Height);

                    if (reportsTable == null)
                    {
                        // The closed title sits at y 22, or at y 38 below the opened-positions
                        // line when there was no opened table.
                        int localOffset = 22;
                        if (_openedPositions == null || _openedPositions.Count == 0)
                        {
                            gfx.DrawString(ResourcesReports.PdfReport_OpenedPositions_Title + ": " + ResourcesReports.PdfReport_OpenedPositions_Title_No, _font11, XBrushes.Black,
                                DocMargin.Left, 22);
                            localOffset = 38;
                        }

                        gfx.DrawString(ResourcesReports.PdfReport_ClosedPositions_Title + ":", _font11, XBrushes.Black, DocMargin.Left, localOffset);
                    }

                    reportsTable = CreatePositionsTable(section, _cColumns);
                }

                Row row = reportsTable.AddRow();

                // Same fullness check as for opened positions, except that the first page takes 50
                // rows when no opened table came before.
                if (reportsTable.Rows.Count - 1 == (tableAlors == 0 
                    ? (_openedPositions == null || _openedPositions.Count == 0 ? 50 : 52) 
                    : MaxRowsCount))
                    draw = true;

                var alterable = position as IRowAlternationIndex;
                if (alterable != null)
                {
                    if (alterable.IncreaseAlternationIndex) withShading = !withShading;
                }
                else
                    withShading = !withShading;

                if (withShading) row.Shading.Color = TableAlterRowBackground;
                int c = 0;

                // PartiallyNumber fills the first column of closed rows.
                row.Cells[c++].AddParagraph(DataHelper.ExGetPropValue(position, "PartiallyNumber").ToString());
                var val = DataHelper.ExGetPropValue(position, "DateCreated");
                if (val is MergeableString)
                {
                    var str = val.ToString();
                    // A MergeableString date merges column 1 through the last column (12 more
                    // cells normally, 10 in IPAMM mode), and FillCell trims the text.
                    row.Cells[c].MergeRight = _rvm.Reports.IsIpamm ? 10 : 12;
                    row.Cells[c].Format.Alignment = ParagraphAlignment.Left;
                    FillCell(gfx, row, 1, str);
                }
                else
                {
                    row.Cells[c++].AddParagraph(string.Format("{0:" + DateFormat + "}", val));
                    row.Cells[c++].AddParagraph(DataHelper.ExGetPropValue(position, "ExecutionRuleInfo").ToString());

                    var result = DataHelper.ExGetPropValue(position, "LotsFormatted");
                    var lotsFormatted = result as MergeableString;
                    if (lotsFormatted != null && lotsFormatted.ColumnSpan > 1)
                    {
                        // The span is computed over all columns, so with IsIpamm it is reduced by
                        // the two hidden ones. The profit is still written into the last column,
                        // index 11 or 13.
                        int span = lotsFormatted.ColumnSpan - 1;
                        // With a ColumnSpan of 11, the merge covers cells 3 to 13 normally, and 11
                        // − 1 − 2 = 8 extra cells, cells 3 to 11, in IPAMM mode; both end at the
                        // last visible column.
                        if (_rvm.Reports.IsIpamm)
                        {
                            span -= 2;
                        }
                        row.Cells[c].MergeRight = span;
                        FillCell(gfx, row, c, lotsFormatted.ToString());

                        row.Cells[_rvm.Reports.IsIpamm ? 11 : 13].AddParagraph(string.Format("{0:N2}",
                            DataHelper.ExGetPropValue(position, "Profit")));
                    }
                    else
                    {
                        // Regular row: lots with two decimals, symbol, open price, asked stop loss
                        // and take profit, close time and close price, which leaves c at 10.
                        row.Cells[c++].AddParagraph(string.Format("{0:F2}", DataHelper.ExGetPropValue(position, "LotsFormatted")));
                        row.Cells[c++].AddParagraph(DataHelper.ExGetPropValue(position, "InstrumentVm.Symbol").ToString());
                        row.Cells[c++].AddParagraph(GetScaledValue(position, "OpenPrice", priceScale));
                        row.Cells[c++].AddParagraph(GetScaledValue(position, "AskedStopLoss", priceScale));
                        row.Cells[c++].AddParagraph(GetScaledValue(position, "AskedTakeProfit", priceScale));
                        row.Cells[c++].AddParagraph(string.Format("{0:" + DateFormat + "}", DataHelper.ExGetPropValue(position, "DateClosed")));
                        row.Cells[c++].AddParagraph(GetScaledValue(position, "ClosePrice", priceScale));

                        // Outside IPAMM mode, a width-converter span above 1 merges the status
                        // cell right by span − 1 cells.
                        if (!_rvm.Reports.IsIpamm)
                        {
                            var mergeCellValue = widthConverter.Convert(position, typeof(object), widthConverter.ConverterParameter,
                                CultureInfo.CurrentCulture);
                            var isMerged = mergeCellValue as IMergeableCellValue;
                            if (isMerged != null && isMerged.ColumnSpan > 1)
                            {
                                row.Cells[c].MergeRight = isMerged.ColumnSpan - 1;
                            }

                            // A null status becomes an empty string.
                            row.Cells[c++].AddParagraph((statusConverter.Convert(position, typeof(object), statusConverter.ConverterParameter,
                                CultureInfo.CurrentCulture) ?? "").ToString());
                            row.Cells[c++].AddParagraph(string.Format("{0:N2}",
                                DataHelper.ExGetPropValue(position, "OverNight")));
                            row.Cells[c++].AddParagraph(string.Format("{0:N0}",
                                DataHelper.ExGetPropValue(position, "Pips")));
                        }
                        else
                        {
                            row.Cells[c++].AddParagraph((statusConverter.Convert(position, typeof(object), statusConverter.ConverterParameter,
                                CultureInfo.CurrentCulture) ?? "").ToString());
                        }

                        // Profit lands in cell 13 normally or cell 11 in IPAMM mode, with two or
                        // no decimals respectively.
                        var format = _rvm.Reports.IsIpamm ? "0" : "2";
                        row.Cells[c].AddParagraph(string.Format("{0:N" + format + "}",
                            DataHelper.ExGetPropValue(position, "Profit")));
                    }
                }
            }

            // Totals row: cells 0 to 9 merge for the total balance text. Outside IPAMM mode, the
            // commission, swap and pips totals fill cells 10 to 12, and the profit total goes into
            // the last column, 13 or 11.
            Row totalRow = reportsTable.AddRow();

            totalRow.Cells[0].MergeRight = 9;
            totalRow.Cells[0].AddParagraph(_rvm.TradeVm.TotalBalanceString).Format.Font.Bold = true;
            if (!_rvm.Reports.IsIpamm)
            {
                totalRow.Cells[10].AddParagraph(_rvm.TotalHistoryCommission).Format.Font.Bold = true;
                totalRow.Cells[11].AddParagraph(_rvm.TotalHistoryOverNight).Format.Font.Bold = true;
                totalRow.Cells[12].AddParagraph(_rvm.TotalHistoryPips).Format.Font.Bold = true;
            }
            totalRow.Cells[_rvm.Reports.IsIpamm ? 11 : 13].AddParagraph(_rvm.TotalHistoryProfit).Format.Font.Bold = true;
            // Renders the last page, which the loop leaves unrendered, at the offset for its page
            // index.
            var lastRenderer = new DocumentRenderer(doc);
            lastRenderer.PrepareDocument();
            lastRenderer.RenderObject(gfx, DocMargin.Left, GetTableOffset(tableAlors), 521, reportsTable);

            _currentPage++;
            AddFooter(gfx);

            if (gfx != null) gfx.Dispose();

            OnProgressChanged(new ProgressEventArgs(++_finishedPagesCount, _progressValue));
        }

        /// <summary>
        /// Builds the per-symbol volume table: a 47-point symbol column, three pairs of a 100-point
        /// bar column and a 40-point value column, and a 55-point profit column, 522 points in all.
        /// Each inner list must hold at least three items, read as the total, long and short
        /// amounts in that order.
        /// </summary>
        private static Table CreateSymbolAmountTable(Section section, IEnumerable<List<SymbolItemVm>> symbols, IList<Color> barColors)
        {
            // Create the item table
            Table pairsTable = section.AddTable();
            pairsTable.Style = "Table";
            pairsTable.Borders.Color = TableBorder;
            pairsTable.Borders.Width = 0.8;
            pairsTable.Rows.Height = 12;
            pairsTable.Rows.VerticalAlignment = VerticalAlignment.Center;

            pairsTable.AddColumn(47);
            pairsTable.AddColumn(100);
            pairsTable.AddColumn(40);
            pairsTable.AddColumn(100);
            pairsTable.AddColumn(40);
            pairsTable.AddColumn(100);
            pairsTable.AddColumn(40);
            pairsTable.AddColumn(55);

            // Header cells 1, 3 and 5 merge right over their value columns, so each volume header
            // spans a bar and its number.
            Row row = pairsTable.AddRow();
            row.HeadingFormat = true;
            row.Format.Font.Color = TableHeaderForeground;
            row.Format.Font.Bold = false;
            row.Shading.Color = TableHeaderBackground;
            row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
            row.Cells[0].AddParagraph(ResourcesReports.PdfReport_MainPage_Symbols_Table_Symbol);
            row.Cells[1].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[1].AddParagraph(ResourcesReports.PdfReport_MainPage_Symbols_Table_Volume);
            row.Cells[1].MergeRight = 1;
            row.Cells[3].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[3].AddParagraph(ResourcesReports.PdfReport_MainPage_Symbols_Table_VolumeLong);
            row.Cells[3].MergeRight = 1;
            row.Cells[5].Format.Alignment = ParagraphAlignment.Center;
            row.Cells[5].AddParagraph(ResourcesReports.PdfReport_MainPage_Symbols_Table_VolumeShort);
            row.Cells[5].MergeRight = 1;
            row.Cells[7].Format.Alignment = ParagraphAlignment.Right;
            row.Cells[7].AddParagraph(ResourcesReports.ReportsViewModel_Profit);

            bool withShading = false;
            foreach (var item in symbols)
            {
                row = pairsTable.AddRow();
                int n = 0;
                row.Cells[0].Format.Alignment = ParagraphAlignment.Left;
                row.Cells[0].AddParagraph(item[0].Symbol);

                // Steps over columns 1, 3 and 5 (i is also advanced in the body), with n = 0, 1
                // and 2 picking the item and the bar color; column 7 is left for the profit.
                for (int i = 1; i < pairsTable.Columns.Count - 1; i++)
                {
                    row.Cells[i].Borders.Right.Visible = false;
                    var chart = row.Cells[i].AddChart(ChartType.Bar2D);
                    // The bar is a Bar2D chart whose width is Amount.Value times the 100-point
                    // column width, so a value of 0.4 draws a 40-point bar and the zero
                    // placeholder draws a zero-width bar. The bar cell's right border is hidden,
                    // so the bar and its number read as one cell.
                    chart.Width = item[n].Amount.Value * pairsTable.Columns[i].Width;
                    chart.Height = 8.5;
                    chart.FillFormat.Color = barColors[n];
                    row.Cells[i + 1].AddParagraph(item[n].Amount.ValueString);

                    withShading = !withShading;
                    if (withShading) row.Shading.Color = TableRowEvenBackground;

                    i++; n++;
                }

                row.Cells[7].Format.Alignment = ParagraphAlignment.Right;
                // Profit is taken from the first item of the inner list, the _reportOtherSymbols
                // entry, with two decimals.
                row.Cells[7].AddParagraph(item[0].Profit.ToString("n2"));
            }

            return pairsTable;
        }

        /// <summary>
        /// Draws the footer near the bottom of the A4 page: a rule at 790.5, the formed time, user
        /// name and account number at 792, the page number at 811, and a small linked line at
        /// 782.5. It relies on _font8 and _font6, which CreateMainPage sets, and on _currentPage
        /// having already been incremented for this page.
        /// </summary>
        private void AddFooter(XGraphics gfx)
        {
            XTextFormatter tf = new XTextFormatter(gfx);
            gfx.DrawLine(new XPen(XColor.FromArgb(108, 141, 191), 1.5), DocMargin.Left, 790.5, 577.9, 790.5);

            tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_Formed + ": " + LocalTime.ToString(DateFormat), _font8,
                XBrushes.Black, new XRect(DocMargin.Left, 792, 521, 0));

            tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_Name + ": " + _rvm.UserProcessor.Fio, _font8,
                XBrushes.Black, new XRect(DocMargin.Left + 180, 792, 521, 0));

            // Alignment stays Right from here on, so the page number and the website line are
            // right-aligned as well.
            tf.Alignment = XParagraphAlignment.Right;
            tf.DrawString(ResourcesReports.PdfReport_MainPage_Info_AccountNumber + ": " + _rvm.AccountNumber,
                _font8,
                XBrushes.Black, new XRect(DocMargin.Left, 792, 521, 0));

            tf.DrawString(_currentPage.ToString(CultureInfo.InvariantCulture), _font8,
                          new XSolidBrush(XColor.FromArgb(153, 153, 153)),
                          new XRect(DocMargin.Left, 811, 521, 0));

            XRect link = new XRect(DocMargin.Left, 782.5, 521, 0);
            tf.DrawString("Official website: www.broker.example", _font6,
               new XSolidBrush(XColor.FromArgb(84, 111, 149)), link);
            // Adds a web link area over the same rectangle used for the website text.
            gfx.PdfPage.AddWebLink(new PdfRectangle(link), "http://broker.example");
        }

        /// <summary>
        /// Writes text into a merged cell, shortening it with an ellipsis when it would not fit.
        /// The available width is the sum, over the merged columns, of each column's width minus
        /// its left and right paddings, and the text is measured with _font6.
        /// </summary>
        private void FillCell(XGraphics gfx, Row row, int columnNumber, string text)
        {
            Unit tableWidth = 0;
            // MergeRight + 1 cells are counted, starting at columnNumber.
            for (int i = 0; i < row.Cells[columnNumber].MergeRight + 1; i++)
            {
                tableWidth = (float)tableWidth + ((float)row.Cells[i + columnNumber].Column.Width - (float)row.Cells[i + columnNumber].Column.LeftPadding -
                              (float)row.Cells[i + columnNumber].Column.RightPadding);
            }

            XSize textWidth = gfx.MeasureString(text, _font6);
            // Text that is narrower than the available width is added unchanged.
            if (textWidth.Width < tableWidth.Value)
            {
                row.Cells[columnNumber].AddParagraph(text);
            }
            else
            {
                // Measures ever shorter prefixes with an appended ellipsis until one is narrower
                // than the available width, then writes a prefix with an ellipsis into the cell.
                int rnd = 1;
                while (true)
                {
                    if ((gfx.MeasureString(text.Substring(0, text.Length - rnd) + '…', _font6).Width < tableWidth.Value))
                    {
                        rnd++;
                        break;
                    }
                    rnd++;
                }
                row.Cells[columnNumber].AddParagraph(text.Substring(0, text.Length - rnd) + '…');
            }
        }

        private void OnProgressChanged(ProgressEventArgs args)
        {
            // Copies the handler to a local before the null check, so an unsubscription between
            // the check and the call cannot cause a null invocation.
            var progressChanged = ProgressChanged;
            if (progressChanged != null) progressChanged(this, args);
        }

        public void Dispose()
        {
            // Disposes the PdfDocument, so Save has to be called before this.
            _document.Dispose();
        }
    }
}
