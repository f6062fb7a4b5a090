/*
 * Mergeable grid cell value with a Value, a Suffix and a column span. ToString formats a non-null
 * Value with N2 in the current culture; for example, 1234.5 gives "1,234.50" under en-US.
 */
using GarsaVik.Client.LayoutControls.Models;

namespace GarsaVik.Client.ViewModel.Reports
{
    public sealed class LossAndProfitVm : ViewModelBase, IMergeableCellValue
    {
        public LossAndProfitVm()
        {
        }

        public object Value { get; set; }

        public object Suffix
        {
            get;
            set;
        }

        public override string ToString()
        {
            if (Value == null)
                return base.ToString();

            return string.Format("{0:N2}", Value);
        }

        public int ColumnSpan { get; set; }
    }
}
