/*
 * Renders an enumerable of items as an HTML table string: a header row from the visible columns,
 * then a tbody with one row per item, then any preset extra rows. Each Column says how to read a
 * cell value from an item and turn it into text: an optional data converter, display converter,
 * format string, multi-member converter and file template are applied in that order, and later
 * steps replace earlier text. A cell can span several columns when its value implements
 * IMergeableCellValue. Rows get alternating even/odd classes from one counter shared by item rows
 * and extra rows.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

using GarsaVik.Client.LayoutControls.Models;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

#endregion

namespace GarsaVik.Client.LayoutControls.Documents.Html
{
    public class HTable
    {
        /// <summary>
        /// Per-column settings that GetHtml reads; the public fields can be set in any order before
        /// rendering.
        /// </summary>
        public class Column
        {
            /// <summary>
            /// A hidden column gets no th and no td of its own, but a merged cell that starts in it
            /// is still written.
            /// </summary>
            public bool IsVisible = true; 

            string template;

            public string FieldName;
            public string Header;
            public string DisplayFormat;
            public IHTableColumnConverter DataConverter;
            public IHTableColumnConverter DisplayConverter;
            public string TemplatePath;

            Dictionary<string, string> templateTokens;
            IHTableMultiDisplayConverter multiDisplayFormat;

            public Column()
            {
                TemplateTokens = new Dictionary<string, string>();
            }

            /// <summary>
            /// Reads TemplatePath on first access and caches the text; while the cached text is
            /// null or whitespace, each get reads the file again, and with no path the blank value
            /// is returned, which GetHtml treats as no template.
            /// </summary>
            public string Template
            {
                get
                {
                    if (string.IsNullOrWhiteSpace(template))
                    {
                        if (!string.IsNullOrWhiteSpace(TemplatePath))
                        {
                            return template = File.ReadAllText(TemplatePath);
                        }
                    }

                    return template;
                }
            }

            /// <summary>
            /// Maps a token name to a property path on the cell value; GetHtml resolves each path
            /// and hands the results to DataHelper.ReplaceTokens together with Template.
            /// </summary>
            public Dictionary<string, string> TemplateTokens
            {
                get { return templateTokens; }
                private set { templateTokens = value; }
            }


            /// <summary>
            /// Its Members are dotted paths whose first segment is 'item' or 'value'; GetHtml
            /// ignores members with any other first segment.
            /// </summary>
            public IHTableMultiDisplayConverter MultiDisplayFormat
            {
                get { return multiDisplayFormat; }
                set { multiDisplayFormat = value; }
            }
        }

        /// <summary>
        /// Ready-made row contents, each wrapped in its own tr after the item rows inside tbody.
        /// </summary>
        List<string> additionalRows;

        IEnumerable itemsSource;
        bool includeTHead;
        bool includeTBody;
        bool includeTable = true;
        List<Column> columns;

        public HTable()
        {
            Columns = new List<Column>();
            AdditionalRows = new List<string>();
        }


        /// <summary>
        /// Must be non-null when GetHtml runs, since it is enumerated without a check.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return itemsSource; }
            set { itemsSource = value; }
        }

        public List<Column> Columns
        {
            get { return columns; }
            private set { columns = value; }
        }

        public List<string> AdditionalRows
        {
            get { return additionalRows; }
            private set { additionalRows = value; }
        }

        public bool IsTHeadEnumerationEnabled
        {
            get { return includeTHead; }
            set { includeTHead = value; }
        }

        public bool IsTBodyEnumerationEnabled
        {
            get { return includeTBody; }
            set { includeTBody = value; }
        }

        public bool IsTableTagEnabled
        {
            get { return includeTable; }
            set { includeTable = value; }
        }

        /// <summary>
        /// Builds the whole markup in one pass and caches nothing, so each call reads ItemsSource
        /// and Columns again; only the table tag is optional, while tr, th, tbody and td are always
        /// written.
        /// </summary>
        public string GetHtml()
        {
            var content = new StringBuilder();

            if (IsTableTagEnabled)
            {
                content.AppendOpeningTag("table", null);
            }

            content.AppendOpeningTag("tr", null);

            for (int columnIndex = 0; columnIndex < Columns.Count; columnIndex++)
            {
                var column = Columns[columnIndex];

                if (column.IsVisible)
                {
                    var th = new StringBuilder();
                    var thAttributeValue = new StringBuilder();

                    // 'first' follows the raw index, so when column 0 is hidden no header gets it.
                    if (columnIndex == 0)
                    {
                        thAttributeValue.Append("first");
                    }

                    // The th is marked last when no later column is visible; with columns A, B and
                    // a hidden C, B gets 'last'.
                    bool isLastColumnVisible = true;

                    for (int i = columnIndex + 1; i < Columns.Count; i++)
                    {
                        if (Columns[i].IsVisible)
                        {
                            isLastColumnVisible = false;
                            break;
                        }
                    }

                    if (isLastColumnVisible)
                    {
                        thAttributeValue.Append(" last");
                    }

                    // Adds the index among all Columns, hidden ones included, so a visible column
                    // 0 followed by visible columns gets class "first 0".
                    if (IsTHeadEnumerationEnabled)
                    {
                        thAttributeValue.Append(" ").Append(columnIndex);
                    }

                    th.AppendAttribute("class", thAttributeValue);
                    content.AppendTag("th", th, column.Header);
                }
            }

            content.AppendClosingTag("tr");

            content.AppendOpeningTag("tbody", null);

            var sb = new StringBuilder();

            // The counter is raised before a row is classed, so the first counted row is 1 and
            // gets 'odd'.
            int actualRowIndex = 0;
            foreach (object item in ItemsSource)
            {
                // An item implementing IRowAlternationIndex whose IncreaseAlternationIndex is
                // false keeps the previous counter and so shares the previous row's even/odd
                // class.
                var itemRow = item as IRowAlternationIndex;
                if (itemRow != null)
                {
                    if (itemRow.IncreaseAlternationIndex)
                    {
                        actualRowIndex++;
                    }
                }
                else
                {
                    actualRowIndex++;
                }

                var tr = new StringBuilder();

                var trAttributeValue = new StringBuilder(actualRowIndex%2 == 0 ? "even" : "odd");

                tr.AppendAttribute("class", trAttributeValue);

                var td = new StringBuilder();
                // Index of the first column not covered by a merged cell; lower columns are
                // skipped without output.
                int columnSpanExhausted = 0;

                for (int i = 0; i < Columns.Count; i++)
                {
                    if (i >= columnSpanExhausted)
                    {
                        var column = Columns[i];

                        var tdAttributes = new StringBuilder();
                        var tdAttributeValue = new StringBuilder();

                        if (i == 0)
                        {
                            tdAttributeValue.Append("first");
                        }

                        if (i == Columns.Count - 1)
                        {
                            tdAttributeValue.Append(" last");
                        }
                        if (IsTBodyEnumerationEnabled)
                        {
                            tdAttributeValue.Append(" ").Append(i);
                        }

                        // Raw cell value read by FieldName; when a data converter is set, its
                        // result replaces this value entirely.
                        object value = item.ExGetPropValue(column.FieldName);
                        if (column.DataConverter != null)
                        {
                            // The converter receives the property named by ConverterMember, or the
                            // whole item when that name is blank.
                            var dataConverterMemberValueObject =
                                !string.IsNullOrWhiteSpace(column.DataConverter.ConverterMember)
                                    ? item.ExGetPropValue(column.DataConverter.ConverterMember)
                                    : item;

                            value = column.DataConverter.Convert(
                                dataConverterMemberValueObject, typeof (object), column.DataConverter.ConverterParameter, CultureInfo.CurrentCulture);
                        }

                        bool isMerged = false;

                        // Only a span above 1 counts as merged; a span of 1 or less renders as an
                        // ordinary cell.
                        var iV2 = value as IMergeableCellValue;
                        if (iV2 != null)
                        {
                            if (iV2.ColumnSpan > 1)
                            {

                                var setColumnSpanTo = iV2.ColumnSpan;

                                // colspan counts only the visible covered columns: ColumnSpan 3 at
                                // i = 1 with column 2 hidden gives colspan 2, and columns 2 and 3
                                // are then skipped. i + ColumnSpan must not exceed Columns.Count,
                                // since Columns[j1] is indexed directly.
                                for (int j1 = i + 1; j1 < i + iV2.ColumnSpan; j1++)
                                {
                                    if (!Columns[j1].IsVisible)
                                    {
                                        setColumnSpanTo--;
                                    }
                                }

                                // A merged cell is still emitted when its own column is hidden.
                                // colspan loses one more.
                                if (!column.IsVisible)
                                {
                                    setColumnSpanTo--;
                                }

                                tdAttributes.AppendAttribute("colspan", setColumnSpanTo);

                                columnSpanExhausted = i + iV2.ColumnSpan;

                                tdAttributeValue.Append(" merged");
                                isMerged = true;
                            }
                        }

                        // A hidden, unmerged cell is dropped only after its data converter and
                        // merge check have run.
                        if (!isMerged && !column.IsVisible)
                        {
                            continue;
                        }

                        tdAttributes.AppendAttribute("class", tdAttributeValue);

                        if (column.DisplayConverter != null)
                        {
                            var disConv = !string.IsNullOrWhiteSpace(column.DisplayConverter.ConverterMember)
                                              ? item.ExGetPropValue(column.DisplayConverter.ConverterMember)
                                              : item;

                            // A null result from the display converter keeps the previous value.
                            value = column.DisplayConverter.Convert(
                                disConv, typeof (object), column.DisplayConverter.ConverterParameter, CultureInfo.CurrentCulture) ??
                                            value;
                        }

                        // DisplayFormat is a composite format with the value as argument 0 under
                        // the current culture, so '{0:N2}' turns 3.5 into '3.50' where the decimal
                        // separator is a dot.
                        var displayValue = string.IsNullOrWhiteSpace(column.DisplayFormat)
                                               ? (value ?? "").ToString()
                                               : string.Format(column.DisplayFormat, value);

                        // The formatted text goes through DataHelper.RenderHarmlessHtml; the
                        // multi-display and template steps below replace this text rather than add
                        // to it.
                        displayValue = DataHelper.RenderHarmlessHtml(displayValue);

                        if (column.MultiDisplayFormat != null)
                        {
                            var multiArr = new List<object>();

                            foreach (var conv in column.MultiDisplayFormat.Members)
                            {
                                // 'item.Address.City' splits into 'item' plus the path
                                // 'Address.City', which the Join helpers rebuild; a bare 'item' or
                                // 'value' adds the whole object. Arguments follow the order of
                                // Members.
                                var nestingSplit = conv.Split(new[] { '.' });

                                if (nestingSplit[0].Equals("item"))
                                    multiArr.Add(nestingSplit.Length <= 1
                                                     ? item
                                                     : item.ExGetPropValue(nestingSplit.Skip(1).Aggregate(JoinItemPath)));

                                if (nestingSplit[0].Equals("value"))
                                    multiArr.Add(nestingSplit.Length <= 1
                                                     ? value
                                                     : value.ExGetPropValue(nestingSplit.Skip(1).Aggregate(JoinValuePath)));
                            }

                            // A null converter result gives an empty cell.
                            displayValue = (column.MultiDisplayFormat.Convert(multiArr.ToArray(), typeof(string), null, null) ?? "").ToString();
                        }

                        if (!string.IsNullOrWhiteSpace(column.Template))
                        {
                            // Each token path is resolved against the converted cell value rather
                            // than the item, and is formatted with DisplayFormat when one is set.
                            var tokens = column.TemplateTokens.ToDictionary(
                                kv => kv.Key, kv =>
                                !string.IsNullOrWhiteSpace(column.DisplayFormat)
                                    ? string.Format(column.DisplayFormat, DataHelper.ExGetPropValue(value, kv.Value))
                                    : (DataHelper.ExGetPropValue(value, kv.Value) ?? "").ToString());
                            displayValue = DataHelper.ReplaceTokens(column.Template, tokens);
                        }

                        // Cells collect in td, which is wrapped in a single tr for the item below.
                        td.AppendTag("td", tdAttributes, displayValue);
                    }

                    //конец обработки столбца
                }

                sb.AppendTag("tr", tr, td);

                //конец обработки строки
            }

            content.Append(sb);

            // Extra rows continue the counter left by the item rows and always raise it.
            foreach (var row in AdditionalRows)
            {
                actualRowIndex++;
                var tr = new StringBuilder();

                var trAttributeValue = new StringBuilder(actualRowIndex%2 == 0 ? "even" : "odd");


                tr.AppendAttribute("class", trAttributeValue);

                content.AppendTag("tr", tr, row);
            }

            content.AppendClosingTag("tbody");

            if (IsTableTagEnabled)
            {
                content.AppendClosingTag("table");
            }

            return content.ToString();
        }

        /// <summary>
        /// Aggregate combiner that rejoins path segments with dots; JoinValuePath does the same for
        /// 'value' paths.
        /// </summary>
        static string JoinItemPath(string s1, string s2)
        {
            return s1 + '.' + s2;
        }

        static string JoinValuePath(string s1, string s2)
        {
            return s1 + '.' + s2;
        }
    }
}
