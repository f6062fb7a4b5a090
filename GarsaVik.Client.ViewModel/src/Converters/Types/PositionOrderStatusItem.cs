/*
 * Holds a sortable cell value with its display text. Title, when set, replaces the text, while
 * CompareTo still uses Value. IsShortFormat must be assigned before Value, because the setter
 * fixes F0 or F2 formatting at that moment.
 */
using System;

namespace GarsaVik.Client.ViewModel.Converters.Types
{
    internal struct PositionOrderStatusItem : IComparable
    {
        private object _value;

        private string _displayValue;

        public string Title { get; set; }

        public bool IsShortFormat { get; set; }

        public object Value
        {
            get { return _value; }
            set
            {
                _displayValue = IsShortFormat ? String.Format("{0:F0}", value) : String.Format("{0:F2}", value);
                _value = value;
            }
        }

        public override string ToString()
        {
            return Title ?? _displayValue;
        }

        public int CompareTo(object obj)
        {
            var val1 = Value as IComparable;
            var val2 = obj is PositionOrderStatusItem ? ((PositionOrderStatusItem)obj).Value as IComparable : obj as IComparable;

            // If either side is not IComparable, the items are treated as equal.
            if (val1 == null || val2 == null)
                return 0;

            return val1.CompareTo(val2);
        }
    }
}
