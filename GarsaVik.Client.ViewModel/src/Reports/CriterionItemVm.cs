/*
 * Plain bindable row that holds a criterion name and tooltip with its profit and loss cell values.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    public sealed class CriterionItemVm : ViewModelBase
    {
        public CriterionItemVm()
        {
        }

        public string Name { get; set; }

        public string ToolTip { get; set; }

        public LossAndProfitVm Profit { get; set; }

        public LossAndProfitVm Loss { get; set; }
    }
}
