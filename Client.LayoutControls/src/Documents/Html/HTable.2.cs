/*
 * Renders a collection of objects as an HTML table string, with one header cell per visible column
 * and one body row per item. GetHtml reads each column's field from the item through DataHelper.
 * It passes the value through the optional data converter, display converter, format, multi-value
 * converter and template, in that order. The StringBuilder extensions at the end build every tag
 * and attribute. HTemplate only loads a template file's text and holds an empty token map.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GarsaVik.Client.LayoutControls.Models;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;

namespace GarsaVik.Client.LayoutControls.Documents.Html {
    public class HTable {
        public class Column {
            public string FieldName;
            public string Header;
            public string DisplayFormat;
            public IHTableColumnConverter DataConverter;
            public IHTableColumnConverter DisplayConverter;
            public string TemplatePath;
            /// <summary>
            /// Caches the template file text so the file is read on first access rather than on
            /// every row.
            /// </summary>
            private string _template;
            public string Template {
                // If TemplatePath is unset, this returns whatever is cached. If the file is empty,
                // the cache stays empty and the file is read again on each access.
                get { return
                    string.IsNullOrEmpty(_template) && !string.IsNullOrEmpty(TemplatePath)
                        ? (_template = File.ReadAllText(TemplatePath))
                        : _template;
                }
            }
            /// <summary>
            /// Maps a placeholder key to a property path, and that path is read from the cell's
            /// value when the template is filled.
            /// </summary>
            public Dictionary<string, string> TemplateTokens { get; private set; }
            public IHTableMultiDisplayConverter MultiDisplayFormat { get; set; }
            public bool IsVisible = true;

            public Column() {
                TemplateTokens = new Dictionary<string, string>();
            }
        }

        public IEnumerable ItemsSource { get; set; }
        public List<Column> Columns { get; private set; }
        public List<string> AdditionalRows { get; private set; }
        public bool IsTHeadEnumerationEnabled { get; set; }
        public bool IsTBodyEnumerationEnabled { get; set; }
        private bool _isTableTagEnabled = true;
        /// <summary>
        /// When false, only the thead and tbody parts are emitted, with no surrounding table
        /// element.
        /// </summary>
        public bool IsTableTagEnabled {get { return _isTableTagEnabled; } set { _isTableTagEnabled = value; } }

        public HTable() {
            Columns = new List<Column>();
            AdditionalRows = new List<string>();
        }

        /// <summary>
        /// ItemsSource must be set before calling, because foreach over a null source throws
        /// NullReferenceException.
        /// </summary>
        public string GetHtml() {
            var s = new StringBuilder();  
            if (IsTableTagEnabled) {
                s.Append("<table>");
            }
            s.Append("<thead><tr>");
            for (var i = 0; i < Columns.Count; i++) {
                var c = Columns[i];
                if (!c.IsVisible) {
                    continue;
                }
                var tagAttributes = new StringBuilder();
                var tdAttributes = new StringBuilder();
                // The "first" class is tied to index zero, so it is not moved onto the next column
                // when column zero is hidden.
                if (i == 0) {
                    tdAttributes.Append(" first");
                }
                // A header cell is marked "last" when no later column is visible. With columns A,
                // B, C and C hidden, B gets "last".
                var isLast = true;
                for (var j = i + 1; j < Columns.Count; j++) {
                    if (Columns[j].IsVisible) {
                        isLast = false;
                        break;
                    }
                }
                if (isLast) {
                    tdAttributes.Append(" last");
                }
                if (IsTHeadEnumerationEnabled) {
                    // The enumeration number is the raw column index, which counts hidden columns.
                    // With column 1 hidden, the next header reads item-2.
                    tdAttributes.Append(" item-").Append(i);
                }
                // The class value keeps the leading space from the appended names, for example
                // class=" first last".
                tagAttributes.AppendAttribute("class", tdAttributes);
                s.AppendTag("th", tagAttributes, c.Header);
            }
            s.Append("</tr></thead>");
            s.Append("<tbody>");
            // The counter is raised before a row's class is chosen, so the first ordinary row gets
            // 1 and is "odd".
            int alternationIndex = 0;
            foreach (var item in ItemsSource) {
                var altIndex = item as IRowAlternationIndex;
                if (altIndex != null) {
                    // Items that opt out of increasing the counter get the same even or odd class
                    // as the row before, which visually groups them with it.
                    if (altIndex.IncreaseAlternationIndex) {
                        alternationIndex++;
                    }
                }
                else {
                    alternationIndex++;
                }
                var rowAttributes = new StringBuilder();
                var rowClass = new StringBuilder((alternationIndex % 2 == 0) ? "even" : "odd");
                rowAttributes.AppendAttribute("class", rowClass);
                // Holds an absolute column index. Columns below it have already been covered by a
                // merged cell earlier in this row.
                int skipColumnsCount = 0;
                var row = new StringBuilder();
                for (var i = 0; i < Columns.Count; i++) {
                    if (i < skipColumnsCount) {
                        continue;
                    }
                    var column = Columns[i];
                    var tagAttributes = new StringBuilder();
                    var tdAttributes = new StringBuilder();
                    if (i == 0) {
                        tdAttributes.Append(" first");
                    }
                    // In body rows, "last" depends only on the index and not on visibility, unlike
                    // the header.
                    if (i == Columns.Count - 1) {
                        tdAttributes.Append(" last");
                    }
                    if (IsTBodyEnumerationEnabled) {
                        tdAttributes.Append(" item-").Append(i);
                    }
                    object editValue = DataHelper.ExGetPropValue(item, column.FieldName);
                    if (column.DataConverter != null) {
                        // An empty ConverterMember means the converter receives the whole item
                        // instead of a single property.
                        var convertedValue = string.IsNullOrEmpty(column.DataConverter.ConverterMember)
                            ? item
                            : DataHelper.ExGetPropValue(item, column.DataConverter.ConverterMember);
                        editValue = column.DataConverter.Convert(convertedValue, typeof (object),
                            column.DataConverter.ConverterParameter, CultureInfo.CurrentCulture);
                    }
                    var mergeableCellValue = (editValue as IMergeableCellValue);
                    // A merged cell's colspan leaves out the hidden columns it covers. At i=1 with
                    // ColumnSpan 3 and column 2 hidden, colspan is 2 and skipColumnsCount becomes
                    // 4, so columns 2 and 3 are not rendered.
                    if (mergeableCellValue != null && mergeableCellValue.ColumnSpan > 1) {
                        var colSpan = mergeableCellValue.ColumnSpan;
                        for (var j = i + 1; j < i + mergeableCellValue.ColumnSpan; j++) {
                            if (!Columns[j].IsVisible) {
                                colSpan--;
                            }
                        }
                        // A merged cell is still rendered when its own column is hidden; only its
                        // span shrinks by one.
                        if (!column.IsVisible) {
                            colSpan--;
                        }
                        tagAttributes.AppendAttribute("colspan", colSpan);
                        skipColumnsCount = i + mergeableCellValue.ColumnSpan;
                        tdAttributes.Append(" merged");
                    }
                    else if (!column.IsVisible) {
                        continue;
                    }
                    tagAttributes.AppendAttribute("class", tdAttributes);
                    if (column.DisplayConverter != null) {
                        var convertedValue = string.IsNullOrEmpty(column.DisplayConverter.ConverterMember)
                            ? item
                            : DataHelper.ExGetPropValue(item, column.DisplayConverter.ConverterMember);
                        // A null result from the display converter keeps the earlier value rather
                        // than blanking the cell.
                        editValue = column.DisplayConverter.Convert(convertedValue, typeof(object),
                            column.DisplayConverter.ConverterParameter, CultureInfo.CurrentCulture) ?? editValue;
                    }
                    var value = string.IsNullOrEmpty(column.DisplayFormat)
                        ? Convert.ToString(editValue)
                        : string.Format(column.DisplayFormat, editValue);
                    // Only this formatted value goes through RenderHarmlessHtml. The multi-display
                    // and template results below replace it afterwards.
                    value = DataHelper.RenderHarmlessHtml(value);
                    if (column.MultiDisplayFormat != null) {
                        var multidisplayValues = new List<object>();
                        // Each member is a dotted path. "Row" reads from the item and "EditValue"
                        // reads from the converted value. "Row.A.B" reads "A.B" from the item, and
                        // a bare "Row" passes the item itself. Any other prefix adds nothing.
                        foreach (var member in column.MultiDisplayFormat.Members) {
                            var nodes = member.Split('.');
                            if (nodes[0] == "Row") {
                                multidisplayValues.Add(nodes.Length > 1
                                    ? DataHelper.ExGetPropValue(
                                        item, nodes.Skip(1).Aggregate((x1, x2) => x1 + '.' + x2))
                                    : item);
                            }
                            if (nodes[0] == "EditValue") {
                                multidisplayValues.Add(nodes.Length > 1
                                    ? DataHelper.ExGetPropValue(
                                        editValue, nodes.Skip(1).Aggregate((x1, x2) => x1 + '.' + x2))
                                    : editValue);
                            }
                        }

                        value = column.MultiDisplayFormat.Convert(
                            multidisplayValues.ToArray(), typeof (string), null, null).ToString();
                    }
                    if (!string.IsNullOrEmpty(column.Template)) {
                        // Each token's path is read from the converted value and formatted with
                        // the column's DisplayFormat when one is set. The filled template then
                        // becomes the whole cell content.
                        var tokens = column.TemplateTokens.ToDictionary(templateToken => templateToken.Key,
                            templateToken => string.IsNullOrEmpty(column.DisplayFormat) ?
                                Convert.ToString(DataHelper.ExGetPropValue(editValue, templateToken.Value)) :
                                string.Format(column.DisplayFormat, DataHelper.ExGetPropValue(editValue, templateToken.Value)));
                        value = DataHelper.ReplaceTokens(column.Template, tokens);
                    }

                    row.AppendTag("td", tagAttributes, value);
                }
                s.AppendTag("tr", rowAttributes, row);
            }
            // Extra rows are raw HTML placed inside their own tr, and they continue the even and
            // odd alternation from the data rows.
            foreach (var additionalRow in AdditionalRows) {
                alternationIndex++;
                var rowAttributes = new StringBuilder();
                var rowClass = new StringBuilder((alternationIndex % 2 == 0) ? "even" : "odd");
                rowAttributes.AppendAttribute("class", rowClass);
                s.AppendTag("tr", rowAttributes, additionalRow);
            }
            s.Append("</tbody>");
            if (IsTableTagEnabled) {
                s.Append("</table>");
            }
            return s.ToString();
        }
    }

    /// <summary>
    /// Reads the template text eagerly and throws FileNotFoundException when the path does not
    /// exist. Tokens starts empty for the caller to fill.
    /// </summary>
    public class HTemplate {
        public Dictionary<string, string> Tokens { get; private set; }
        public string Template { get; private set; }

        public HTemplate(string templatePath) {
            Tokens = new Dictionary<string, string>();
            if (!File.Exists(templatePath)) {
                throw new FileNotFoundException("Template file not found", templatePath);
            }
            Template = File.ReadAllText(templatePath);
        }
    }

    public static class StringBuilderHtmlHelper {
        /// <summary>
        /// Writes a leading space before the attribute, so the result can follow a tag name
        /// directly. The value is appended as given, without escaping.
        /// </summary>
        public static StringBuilder AppendAttribute(this StringBuilder s, string attribute, object value) {
            return s.Append(' ').Append(attribute).Append("=\"").Append(value).Append('"');
        }

        public static StringBuilder AppendOpeningTag(this StringBuilder s, string tag, object attributes) {
            // The attributes object is appended verbatim, so it must already carry its own leading
            // spaces, as AppendAttribute output does.
            return s.Append('<').Append(tag).Append(attributes).Append('>');
        }

        public static StringBuilder AppendClosingTag(this StringBuilder s, string tag) {
            return s.Append("</").Append(tag).Append('>');
        }

        public static StringBuilder AppendTag(this StringBuilder s, string tag, object attributes, object value) {
            // Writes the opening tag, the content and the closing tag in one call, and returns the
            // same builder so calls can be chained.
            return s.AppendOpeningTag(tag, attributes).Append(value).AppendClosingTag(tag);
        }
    }
}
