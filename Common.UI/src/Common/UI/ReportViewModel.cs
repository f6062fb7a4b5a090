/*
 * Builds the report window's tables from collected report results. FillTable asks
 * ReportsCollectorFacade to order the results by the given priority. It then puts error lines into
 * Data and the other lines into DataConnects, parsing each of the latter into a
 * ConnectionTestResultInfo. The constructor stores both inputs and runs FillTable once; calling it
 * again rebuilds every list from the current ReportDataResult and ReportPriority.
 * CloseWindowCommand closes the window passed to it as its parameter.
 */
namespace Common.UI
{
    #region Usings
   
	using System;
	using System.Collections.Generic;
	using System.Windows;
	using System.ComponentModel;
	using System.Collections.ObjectModel;
	using System.Windows.Input;
	using System.Runtime.CompilerServices;
	using ReportsCollector.ReportInfo;
	#endregion

	public sealed class ReportViewModel : INotifyPropertyChanged
	{
        #region Private Fields

        private IList<ReportDataResult> reportDataResult;
        private IReportPriority reportPriority;
        private List<ReportData> sortedData;
        private ObservableCollection<UiReportData> data;
        private List<UiReportData> dataConnects;
        private List<ConnectionTestResultInfo> connectionTestResultInfo;
        private ICommand closeWindowCommand;

        #endregion

        #region Public Properties

        public List<ConnectionTestResultInfo> ConnectionTestResultInfo
		{
			get { return connectionTestResultInfo; }
			set
			{
				connectionTestResultInfo = value;
				OnPropertyChanged();
			}
		}

		public List<UiReportData> DataConnects
		{
			get { return dataConnects; }
			set
			{
				dataConnects = value;
				OnPropertyChanged();
			}
		}

		public List<ReportData> SortedData
		{
			get { return sortedData; }
			set
			{
				sortedData = value;
				OnPropertyChanged();
			}
		}

		public IReportPriority ReportPriority
		{
			get { return reportPriority; }
			set
			{
				reportPriority = value;
				OnPropertyChanged();
			}
		}

		public IList<ReportDataResult> ReportDataResult
		{
			get { return reportDataResult; }
			set
			{
				reportDataResult = value;
				OnPropertyChanged();
			}
		}


		public ObservableCollection<UiReportData> Data
		{
			get { return data; }
			set
			{
				data = value;
				OnPropertyChanged();
			}
		}
          
        #endregion
        
       /// <summary>
       /// The fields are set directly, so no change notice is raised before FillTable fills
       /// every list.
       /// </summary>
       public ReportViewModel(IList<ReportDataResult> reportDataResult, IReportPriority reportPriority)
        {
            this.reportDataResult = reportDataResult;
            this.reportPriority = reportPriority;
            FillTable();
        }
        #region Public Methods

       /// <summary>
       /// Only SortedData and Data are assigned through their setters and raise change notices.
       /// DataConnects and ConnectionTestResultInfo are replaced through their fields, so no notice
       /// is raised for those two.
       /// </summary>
       public void FillTable()
        {
            var reports = new List<UiReportData>();
            dataConnects = new List<UiReportData>();
            connectionTestResultInfo = new List<ConnectionTestResultInfo>();
            SortedData = ReportsCollectorFacade.GetSortedData(ReportPriority, ReportDataResult);
           
            // Each line goes to exactly one list: error lines to the local list that later becomes
            // Data, all other lines to dataConnects.
            foreach (var line in SortedData)
            {
                if (line.IsError)
                {
                    var errorReport = new UiReportData(line);
                    reports.Add(errorReport);
                    continue;
                }

                var report = new UiReportData(line);
                dataConnects.Add(report);
            }
            foreach (var reportXmlElement in dataConnects)
            {
                // The value of a connection check holds its six comma-separated parts; fewer make
                // indexing throw. For example, "a,b,c,d,e,f" maps to the six arguments in order, and
                // any seventh part is ignored.
                var elements = reportXmlElement.Value.Split(',');
                var connectionInfo = new ConnectionTestResultInfo(elements[0], elements[1], elements[2], elements[3], elements[4],
                    elements[5]);
                connectionTestResultInfo.Add(connectionInfo);
            }
            // Data is assigned last, so its change notice comes after ConnectionTestResultInfo is
            // complete.
            Data = new ObservableCollection<UiReportData>(reports);
        }
            public event PropertyChangedEventHandler PropertyChanged;
        
        #region Public Command

        public ICommand CloseWindowCommand
        {
            get
            {
                // The command is created on first read and reused after that; its can-execute
                // check always returns true.
                return closeWindowCommand ??
                       (closeWindowCommand = new ObjectParameterCommand(new Action<object>(CloseWindow), () => true));
            }
        }
        #endregion
        #endregion

        #region Private Methods	
        
        /// <summary>
        /// The command parameter must be a Window. Any other object makes the cast throw, and a
        /// null parameter fails on the Close call.
        /// </summary>
        static void CloseWindow(object window)
        {
            ((Window)window).Close();
        }

		/// <summary>
		/// The name defaults to the calling property through CallerMemberName; nothing is raised
		/// while no handler is attached.
		/// </summary>
		private void OnPropertyChanged([CallerMemberName] string propertyName = null)	{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		}
		#endregion
	}
}
