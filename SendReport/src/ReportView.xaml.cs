namespace SendReport
{
    /// <summary>
    /// The collected diagnostic reports (ReportViewModel), shown by MainViewModel.ShowReport.
    /// </summary>
    public partial class ReportView
    {
        public ReportView()
        {
            InitializeComponent();
        }
    }
}
