/*
 * Holds a commission cell that may be merged across columns, keeping the number for comparisons
 * and a display string computed when Value is set. The constructor sets ColumnSpan and direction
 * before any Value assignment, which the setter depends on; changing ColumnSpan afterwards does
 * not refresh the text.
 */
using System;
using GarsaVik.Client.LayoutControls.Models;

namespace GarsaVik.Client.ViewModel.Converters.Types
{
    internal struct PositionCommissionMergeableItem : IMergeableCellValue
    {
        private string _displayValue;

        private decimal _value;
        private readonly bool _direction;

        public PositionCommissionMergeableItem(int columnSpan, bool direction)
            : this()
        {
            ColumnSpan = columnSpan;
            _direction = direction;
        }

        public decimal Value
        {
            get { return _value; }
            set
            {
                // Example: span 0 gives "0.10" for 0.10; span 2 with direction true gives ""; span
                // 2 with direction false gives the formatted number.
                if (ColumnSpan == 0) 
                    _displayValue = String.Format("{0:F2}", value);
                else 
                    _displayValue = _direction ? "" : String.Format("{0:F2}", value);
                _value = value;
            }
        }

        public override string ToString()
        {
            return _displayValue;
        }

        public int ColumnSpan { get; set; }

        public int CompareTo(object obj)
        {
            // Any other object is compared as a default item with Value 0, so a value of 1.5
            // against null returns 1.
            var objValue = (obj is PositionCommissionMergeableItem) ? (PositionCommissionMergeableItem) obj : default (PositionCommissionMergeableItem); 
            
            if (objValue.Value == Value)
                return 0;
            return objValue.Value < Value ? 1 : -1;
        }
    }
}
