/*
 * Extension methods that write HTML tags and attributes into a StringBuilder and return the same
 * builder for chaining; values and contents are added through Append(object).
 */
using System.Text;

namespace GarsaVik.Client.LayoutControls.Documents.Html
{
    public static class StringBuilderHtmlHelper
    {
        public static StringBuilder AppendAttribute(this StringBuilder s, string attribute, object value)
        {
            return s.Append(' ').Append(attribute).Append("=\"").Append(value).Append('"');
        }

        /// <summary>
        /// Attributes go straight after the tag name with no separator, so they must begin with a
        /// space, as AppendAttribute output does; null attributes add nothing.
        /// </summary>
        public static StringBuilder AppendOpeningTag(this StringBuilder s, string tag, object attributes)
        {
            return s.Append('<').Append(tag).Append(attributes).Append('>');
        }

        public static StringBuilder AppendClosingTag(this StringBuilder s, string tag)
        {
            return s.Append("</").Append(tag).Append('>');
        }

        public static StringBuilder AppendTag(this StringBuilder s, string tag, object attributes, object value)
        {
            return s.AppendOpeningTag(tag, attributes).Append(value).AppendClosingTag(tag);
        }
    }
}
