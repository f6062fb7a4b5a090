using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows;
using System.Windows.Media.Imaging;
using GarsaVik.Client.LayoutControls.Documents;
using GarsaVik.Client.LayoutControls.Documents.Html;
using GarsaVik.Client.LayoutControls.Models;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using Reports.Views;

namespace GarsaVik.Client.ViewModel.Reports.SaveDocuments
{
    /// <summary>
    /// The HTML form of the trade report: the template reports\html-template\report.html of the
    /// application folder with its tokens filled (the same sections as the PDF report), its style
    /// sheet and images copied to the report folder, and the charts rendered there as a PNG by the
    /// DocumentSaver.
    /// </summary>
    internal sealed class HtmlReport
    {
        internal const string TemplateFolderName = "html-template";
        internal const string TemplateFileName = "report.html";
        internal const string ChartsFileName = "charts.png";

        private static readonly string DateFormat = CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " HH:mm";

        private readonly ReportsSaveDocumentsVm _rvm;
        private readonly ObservableCollection<SymbolItemVm> _buys;
        private readonly ObservableCollection<SymbolItemVm> _sells;
        private readonly ObservableCollection<SymbolItemVm> _symbols;
        private readonly string _otherSymbols;
        private readonly string _amountPercentOtherSymbols;
        private readonly string _stringDisplay;
        private readonly DocumentSaver _saver;
        private readonly ObservableCollection<object> _opened;
        private readonly ObservableCollection<object> _closed;
        private readonly decimal _floatingPl;
        private readonly string _accountInfo;
        private readonly string _savePath;
        private readonly bool _isIpamm;

        public HtmlReport(ReportsSaveDocumentsVm rvm, ObservableCollection<SymbolItemVm> buys, ObservableCollection<SymbolItemVm> sells,
            ObservableCollection<SymbolItemVm> symbols, string otherSymbols, string amountPercentOtherSymbols, string stringDisplay,
            DocumentSaver saver, ObservableCollection<object> opened, ObservableCollection<object> closed, decimal floatingPl,
            string accountInfo, string savePath, bool isIpamm)
        {
            _rvm = rvm;
            _buys = buys;
            _sells = sells;
            _symbols = symbols;
            _otherSymbols = otherSymbols;
            _amountPercentOtherSymbols = amountPercentOtherSymbols;
            _stringDisplay = stringDisplay;
            _saver = saver;
            _opened = opened;
            _closed = closed;
            _floatingPl = floatingPl;
            _accountInfo = accountInfo;
            _savePath = savePath;
            _isIpamm = isIpamm;
        }

        internal static string TemplateFolder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "reports", TemplateFolderName); }
        }

        /// <summary>
        /// The filled template. The files of the template folder (but the page itself) are copied
        /// to the report folder, and the chart image is queued on the saver.
        /// </summary>
        public HTemplate GetTemplate()
        {
            CopyFolder(TemplateFolder, _savePath);
            QueueCharts();

            var template = new HTemplate(Path.Combine(TemplateFolder, TemplateFileName));
            foreach (var token in GetTokens())
                template.Tokens[token.Key] = token.Value;
            return template;
        }

        /// <summary>
        /// The token values of the page, all of them HTML.
        /// </summary>
        internal Dictionary<string, string> GetTokens()
        {
            var reports = _rvm.Reports;
            var moneyFormat = _isIpamm ? "{0:N0}" : "{0:N2}";
            var tokens = new Dictionary<string, string>
            {
                { "Title", Encode(ResourcesReports.PdfReport_MainPage_Title) },
                { "Header", Encode(ResourcesReports.PdfReport_MainPage_Header) },
                { "AccountType", Caption(ResourcesReports.PdfReport_MainPage_Header_AccoutType, _rvm.AccountTypeName) },
                { "Formed", Caption(ResourcesReports.PdfReport_MainPage_Info_Formed, _rvm.UserProcessor.SortSolution().ToString(DateFormat)) },
                { "Balance", Caption(_isIpamm ? Resources.DatePeriod_Intervals_IPamm4Weeks : ResourcesReports.PdfReport_MainPage_Info_Balance, string.Format(moneyFormat, _rvm.Balance)) },
                { "Name", Caption(ResourcesReports.PdfReport_MainPage_Info_Name, _rvm.UserProcessor.Fio) },
                { "ResultOfTrade", Caption(ResourcesReports.PdfReport_MainPage_Info_ResultOfTrade, reports.IsFullResultOfTrade ? Resources.Popups_SaveReportView_DispalyResultOfTradeFull : Resources.Popups_SaveReportView_DispalyResultOfTradeNotFull) },
                { "AccountNumber", Caption(ResourcesReports.PdfReport_MainPage_Info_AccountNumber, _rvm.AccountNumber) },
                { "Display", Encode(_stringDisplay) },
                { "Testing", _rvm.IsTestingReport
                    ? "<p>" + Caption(ResourcesReports.PdfReport_MainPage_Info_Strategy_Name, _rvm.StrategyName) + "</p><p>" +
                      Caption(ResourcesReports.PdfReport_MainPage_Info_Testing_Period, string.Format("{0} - {1}", _rvm.TradeVm.ReportsToolBarVm.From, _rvm.TradeVm.ReportsToolBarVm.To)) + "</p><p>" +
                      Caption(ResourcesReports.PdfReport_MainPage_Info_ModelingType, _rvm.ModelingType) + "</p>"
                    : string.Empty },
                { "Criterion", CriterionTable() },
                { "Statistic", TwoColumnTable(reports.IsIpamm ? ResourcesReports.ReportsViewModel_ParamsStatistic_Ipamm_Print : ResourcesReports.ReportsViewModel_ParamsStatistic,
                    reports.ReportsTableVm.ResultOfTrade.Select(x => Tuple.Create(x.Name, string.Format("{0:N}", x.Value)))) },
                { "Analytics", TwoColumnTable(ResourcesReports.ReportsViewModel_ParamsAnalitics,
                    reports.ReportsTableVm.AnaliticalTradeIndicatorsPrint.Select(x => Tuple.Create(x.Name, string.Format("{0:N}", x.Value)))) },
                { "Charts", "<img src=\"images/" + ChartsFileName + "\" alt=\"\" />" },
                { "Symbols", SymbolsTable() },
                { "OpenedTitle", Encode(_opened.Count == 0 ? ResourcesReports.PdfReport_OpenedPositions_Title_No : ResourcesReports.PdfReport_OpenedPositions_Title) },
                { "Opened", _opened.Count == 0 ? string.Empty : PositionsTable(_opened, false) },
                { "ClosedTitle", Encode(_closed.Count == 0 ? string.Empty : ResourcesReports.PdfReport_ClosedPositions_Title) },
                { "Closed", _closed.Count == 0 ? string.Empty : PositionsTable(_closed, true) },
                { "FloatingPl", Encode(string.Format(moneyFormat, _floatingPl)) },
            };
            return tokens;
        }

        private void QueueCharts()
        {
            var charts = new HtmlTemplate(_rvm.Reports, true);
            charts.Main.Width = 695;
            charts.ProfitabilityOfTradingChartContainer.Height = 165;
            Directory.CreateDirectory(Path.Combine(_savePath, "images"));
            _saver.HtmlImages.Add(new DocumentSaver.HtmlImage
            {
                Target = charts.Main,
                Size = new Size(695, 360),
                FileName = Path.Combine(_savePath, "images", ChartsFileName),
                Encoder = new PngBitmapEncoder()
            });
        }

        private string CriterionTable()
        {
            var html = new StringBuilder("<table class=\"criterion\"><tr><th>")
                .Append(Encode(Resources.ReportsView_Criterion)).Append("</th><th>")
                .Append(Encode(Resources.ReportsView_GridColumnProfit_Header)).Append("</th><th>")
                .Append(Encode(Resources.ReportsView_Loss)).Append("</th></tr>");
            foreach (var trade in _rvm.Reports.ReportsTableVm.CriterionPdf)
            {
                html.Append("<tr><td>").Append(Encode(trade.Name)).Append("</td>");
                // A value that spans both columns (ColumnSpan set) is one merged, centred cell.
                if (trade.Profit.ColumnSpan != 0)
                    html.Append("<td class=\"merged\" colspan=\"2\">").Append(Encode(WithSuffix(trade.Profit))).Append("</td>");
                else
                    html.Append("<td class=\"profit\">").Append(Encode(WithSuffix(trade.Profit))).Append("</td><td class=\"loss\">")
                        .Append(Encode(WithSuffix(trade.Loss))).Append("</td>");
                html.Append("</tr>");
            }
            return html.Append("</table>").ToString();
        }

        private static string WithSuffix(LossAndProfitVm value)
        {
            return value.Suffix == null ? value.ToString() : value + value.Suffix.ToString();
        }

        internal static string TwoColumnTable(string header, IEnumerable<Tuple<string, string>> rows)
        {
            var html = new StringBuilder("<table class=\"values\"><tr><th>").Append(Encode(header)).Append("</th><th>")
                .Append(Encode(Resources.ReportsView_Value)).Append("</th></tr>");
            foreach (var row in rows)
                html.Append("<tr><td>").Append(Encode(row.Item1)).Append("</td><td class=\"value\">").Append(Encode(row.Item2)).Append("</td></tr>");
            return html.Append("</table>").ToString();
        }

        /// <summary>
        /// One row a symbol: its share of all, long and short positions.
        /// </summary>
        private string SymbolsTable()
        {
            var html = new StringBuilder("<table class=\"symbols\"><tr><th>")
                .Append(Encode(ResourcesReports.PdfReport_MainPage_Symbols_Table_Symbol)).Append("</th><th>")
                .Append(Encode(ResourcesReports.PdfReport_MainPage_Symbols_Table_Volume)).Append("</th><th>")
                .Append(Encode(ResourcesReports.PdfReport_MainPage_Symbols_Table_VolumeLong)).Append("</th><th>")
                .Append(Encode(ResourcesReports.PdfReport_MainPage_Symbols_Table_VolumeShort)).Append("</th></tr>");
            foreach (var symbol in _symbols)
            {
                var buy = _buys.FirstOrDefault(x => x.Symbol == symbol.Symbol);
                var sell = _sells.FirstOrDefault(x => x.Symbol == symbol.Symbol);
                html.Append("<tr><td>").Append(Encode(symbol.Symbol)).Append("</td><td class=\"value\">")
                    .Append(Share(symbol)).Append("</td><td class=\"value\">")
                    .Append(Share(buy)).Append("</td><td class=\"value\">")
                    .Append(Share(sell)).Append("</td></tr>");
            }
            if (!string.IsNullOrEmpty(_otherSymbols))
                html.Append("<tr><td>").Append(Encode(ResourcesReports.PdfReport_MainPage_Symbols_OtherSymbols + ": " + _otherSymbols))
                    .Append("</td><td class=\"value\">").Append(Encode(_amountPercentOtherSymbols)).Append("</td><td></td><td></td></tr>");
            return html.Append("</table>").ToString();
        }

        private static string Share(SymbolItemVm item)
        {
            return item == null || item.Amount == null ? "0%" : Encode(item.Amount.HtmlValueString);
        }

        /// <summary>
        /// Rows of positions; a row whose date is a MergeableString (comment and balance lines)
        /// is one cell over the whole row.
        /// </summary>
        private string PositionsTable(IEnumerable positions, bool closed)
        {
            var columns = new List<Tuple<string, string>>
            {
                Tuple.Create(Resources.PositionWatchView_GridColumnOrder_Header, "Number"),
                Tuple.Create(Resources.PositionWatchView_GridColumnCreated_Header, "DateCreated"),
                Tuple.Create(Resources.PositionWatchView_GridColumnDirection_Header, "ExecutionRuleInfo"),
                Tuple.Create(Resources.PositionWatchView_LotCaptionPW, closed ? "LotsFormatted" : "Lots"),
                Tuple.Create(Resources.PositionWatchView_GridColumnSymbol_Header, "InstrumentVm.Symbol"),
                Tuple.Create(Resources.PositionWatchView_GridColumnOpenPrice_Header, "OpenPrice"),
                Tuple.Create(Resources.PositionWatchView_GridCilumnStopLossCaption_Header, closed ? "AskedStopLoss" : "StopLoss"),
                Tuple.Create(Resources.PositionWatchView_ColumnTakeProfit_Header, closed ? "AskedTakeProfit" : "TakeProfit"),
            };
            if (closed)
            {
                columns.Add(Tuple.Create(Resources.HistoryOrdersView_GridColumnClosed_Header, "DateClosed"));
                columns.Add(Tuple.Create(Resources.HistoryOrdersView_GridColumnClosePrice_Header, "ClosePrice"));
            }
            else
            {
                columns.Add(Tuple.Create(Resources.PositionWatchView_CurrentPriceCaptionPW, "CurrentPrice"));
            }
            if (!_isIpamm)
            {
                columns.Add(Tuple.Create(ResourcesOrderManagement.BaseOperationOrderViewModel_GridColumnOverNightSwap_Header, "OverNight"));
                columns.Add(Tuple.Create(Resources.PositionWatchView_GridColumnPips_Header, "Pips"));
            }
            columns.Add(Tuple.Create(_isIpamm ? Resources.PositionWatchView_Ipamm_GridColumnProfit_Header : Resources.PositionWatchView_GridColumnProfit_Header, "Profit"));

            var html = new StringBuilder("<table class=\"positions\"><tr>");
            foreach (var column in columns)
                html.Append("<th>").Append(Encode(column.Item1)).Append("</th>");
            html.Append("</tr>");

            foreach (var position in positions)
            {
                html.Append("<tr>");
                for (int i = 0; i < columns.Count; i++)
                {
                    var value = ReadValue(position, columns[i].Item2);
                    if (value is MergeableString)
                    {
                        html.Append("<td class=\"merged\" colspan=\"").Append(columns.Count - i).Append("\">").Append(Encode(value.ToString())).Append("</td>");
                        break;
                    }
                    html.Append("<td>").Append(Encode(FormatValue(value, columns[i].Item2))).Append("</td>");
                }
                html.Append("</tr>");
            }
            if (!closed)
                html.Append("<tr class=\"total\"><td colspan=\"").Append(columns.Count - 1).Append("\">").Append(Encode(_accountInfo))
                    .Append("</td><td>").Append(Encode(string.Format(_isIpamm ? "{0:N0}" : "{0:N2}", _floatingPl))).Append("</td></tr>");
            return html.Append("</table>").ToString();
        }

        private string FormatValue(object value, string field)
        {
            if (value == null) return string.Empty;
            if (value is DateTime) return ((DateTime)value).ToString(DateFormat);
            if (field == "Lots" && value is IFormattable) return string.Format("{0:F2}", value);
            if (field == "Profit") return string.Format(_isIpamm ? "{0:N0}" : "{0:N2}", value);
            if (field == "OverNight") return string.Format("{0:N2}", value);
            if (field == "Pips") return string.Format("{0:N0}", value);
            return Convert.ToString(value, CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// The value at a property path, or null when the row has no such property.
        /// </summary>
        internal static object ReadValue(object item, string path)
        {
            foreach (var name in path.Split('.'))
            {
                if (item == null) return null;
                var property = item.GetType().GetProperty(name);
                if (property == null) return null;
                item = property.GetValue(item, null);
            }
            return item;
        }

        internal static string Encode(string text)
        {
            return WebUtility.HtmlEncode(text ?? string.Empty);
        }

        private static string Caption(string caption, string value)
        {
            return Encode(caption) + ": <b>" + Encode(value) + "</b>";
        }

        /// <summary>
        /// Copies the files of the template folder, but the page template, with its sub-folders.
        /// </summary>
        internal static void CopyFolder(string source, string target)
        {
            if (!Directory.Exists(source)) return;
            Directory.CreateDirectory(target);
            foreach (var file in Directory.GetFiles(source))
            {
                if (string.Equals(Path.GetFileName(file), TemplateFileName, StringComparison.OrdinalIgnoreCase)) continue;
                File.Copy(file, Path.Combine(target, Path.GetFileName(file)), true);
            }
            foreach (var folder in Directory.GetDirectories(source))
                CopyFolder(folder, Path.Combine(target, Path.GetFileName(folder)));
        }
    }
}
