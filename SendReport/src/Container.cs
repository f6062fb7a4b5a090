using System;
using System.IO;
using System.Windows;
using Client.ProgramSettings;
using ReportsCollector.ReportInfo;

namespace SendReport.Settings
{
    /// <summary>
    /// The sender's start: creates the WPF application, the report collectors and the sender, the
    /// main view model and its window, and runs them until the application shuts down; then starts
    /// the terminal again when that was asked (MainViewModel.IsRestart).
    /// </summary>
    internal class Container
    {
        public string UserId { get; set; }
        public string UserEmail { get; set; }
        public string ErrorMessage { get; set; }

        public void CreateInstances()
        {
            var application = new Application { ShutdownMode = ShutdownMode.OnMainWindowClose };

            // The terminal's logs go into the report with the collected data.
            var logsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                ProgramSettings.LoadSettings().ProgramDirectoryName, "Logs");
            var reportSender = new ReportSender(new Serializer(), new Zipper(), new ReportSenderProcessor(), new LogsGrabber(logsFolder));
            var reportCreator = new ReportModelCreator(new ReportsFactory());

            var viewModel = new MainViewModel(reportSender, reportCreator.PrepareReports, new ReportPriorityProcessor(),
                UserId, UserEmail, ErrorMessage);
            var window = new MainWindowView { DataContext = viewModel };
            application.MainWindow = window;
            application.Run(window);

            if (viewModel.IsRestart) viewModel.StartGarsavik();
        }
    }
}
