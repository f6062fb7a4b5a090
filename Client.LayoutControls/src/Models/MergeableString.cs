namespace GarsaVik.Client.LayoutControls.Models
{
    /// <summary>
    /// Text of a report cell that can span ColumnSpan columns; Value keeps the number the text was
    /// made from.
    /// </summary>
    public class MergeableString : IMergeableCellValue
    {
        private readonly string _text;

        public MergeableString(string text)
        {
            _text = text;
        }

        public MergeableString(string text, object value)
            : this(text)
        {
            Value = value;
        }

        public int ColumnSpan { get; set; }

        public object Value { get; private set; }

        public static explicit operator MergeableString(string text)
        {
            return new MergeableString(text);
        }

        public override string ToString()
        {
            return _text;
        }
    }
}
