/*
 * Turns collected report results into data a WPF window can bind to. The constructor stores the
 * raw results and a priority sorter, then calls FillTable, which sorts the results and splits them
 * by name. Entries named "HTTP" have their comma-separated Value parsed into
 * ConnectionTestResultInfo rows, and every other entry goes into Data. Property setters raise
 * PropertyChanged so bound views refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using ReportsCollector.ReportInfo;
using Client.ProgramSettings;
using SendReport.Annotations;
using System.Runtime;
using NLog;
using System.Windows.Controls;

namespace SendReport
{
    public class ReportViewModel : INotifyPropertyChanged
    {
        IList<ReportDataResult> _reportDataResult;
        IReportPriority _reportPriority;
        List<ReportData> _sortedData;
        ObservableCollection<UiReportData> _data;
        List<UiReportData> _dataConnects;
        List<ConnectionTestResultInfo> _connectionTestResultInfo;

        public List<ConnectionTestResultInfo> ConnectionTestResultInfo
        {
            get { return _connectionTestResultInfo; }
            set { _connectionTestResultInfo = value; OnPropertyChanged(); }
        }

        public List<UiReportData> DataConnects
        {
            get { return _dataConnects; }
            set { _dataConnects = value; OnPropertyChanged(); }
        }

        public List<ReportData> SortedData
        {
			get { return _sortedData; } 
            set
            {
                _sortedData = value;
                OnPropertyChanged();
            }  
        }

        public IReportPriority ReportPriority
        {
            get { return _reportPriority; }
            set { _reportPriority = value; OnPropertyChanged(); }
        }

        public IList<ReportDataResult> ReportDataResult
        {
            get { return _reportDataResult; }
            set { _reportDataResult = value; OnPropertyChanged(); }
        }

        public ObservableCollection<UiReportData> Data
        {
            get { return _data; }
            set { _data = value; OnPropertyChanged(); }
        }

        public ReportViewModel(IList<ReportDataResult> data, IReportPriority reportPriority)
        {
            _reportDataResult = data;
            _reportPriority = reportPriority;
            // FillTable reads ReportPriority and ReportDataResult, so it must run after both
            // fields are set.
            FillTable();
        }
        public void FillTable()
        {
            var temp = new List<UiReportData>();
            // These two lists are assigned through their fields, so no PropertyChanged is raised
            // for DataConnects or ConnectionTestResultInfo. Only SortedData and Data notify here.
            _dataConnects = new List<UiReportData>();
            _connectionTestResultInfo = new List<ConnectionTestResultInfo>();
            SortedData = ReportPriority.SortReportsData(ReportDataResult);
            foreach (var t in SortedData)
            {
                // The comparison is ordinal and case-sensitive, so a name such as "http" lands in
                // the general table.
                if (t.Name != "HTTP")
                {
                    UiReportData aboutClient = new UiReportData(t); 
                    temp.Add(aboutClient);
                }else
                {
                    UiReportData tempHttp = new UiReportData(t);
                    _dataConnects.Add(tempHttp);
                }             
            }
            foreach (var rep in _dataConnects)
            {
                // Each HTTP Value needs at least six comma-separated fields. For example,
                // "a,b,c,d,e,f" maps to words[0] through words[5], and any extra fields are
                // ignored. With fewer fields, indexing throws IndexOutOfRangeException.
                string[] words = rep.Value.Split(',');
                ConnectionTestResultInfo reportVM = new ConnectionTestResultInfo(words[0],words[1],words[2],words[3],words[4],words[5]);
                _connectionTestResultInfo.Add(reportVM);
            }         
            
            // Data is built in one step after the loop, so bound views get a single notification,
            // in the order SortedData returned.
            Data = new ObservableCollection<UiReportData>(temp);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [NotifyPropertyChangedInvocator]
        private void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // CallerMemberName supplies the calling property's name. The null-conditional call
            // skips raising the event when nothing is subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        ICommand _closeWindowCommand;
        public ICommand CloseWindowCommand
        {
            get
            {
                // The command is created on first access and reused after that. It can always
                // execute, and its parameter must be the Window to close, since the cast throws
                // otherwise.
                return _closeWindowCommand ?? (_closeWindowCommand = new RelayCommand(
                           param => { ((Window)param).Close(); },
                           () => true));
            }
        }
    }
}
