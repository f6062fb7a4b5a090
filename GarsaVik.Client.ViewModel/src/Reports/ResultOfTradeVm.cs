/*
 * Plain view model row holding a trade result's name, value, tool tip and red flag.
 */
namespace GarsaVik.Client.ViewModel.Reports
{
    public sealed class ResultOfTradeVm : ViewModelBase
    {
        #region Constructors

        public ResultOfTradeVm()
        {
            
        }

        #endregion

        public string Name { get; set; }

        public object Value { get; set; }

        public string ToolTip { get; set; }

        public bool IsRed { get; set; }
    }
}
