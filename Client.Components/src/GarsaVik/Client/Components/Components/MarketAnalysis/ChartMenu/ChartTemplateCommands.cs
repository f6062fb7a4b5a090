using System.IO;
using System.Runtime.Serialization;
using System.Windows.Input;
using Client.ProgramSettings;
using Common.UI;
using GarsaVik.Client.ViewModel.Chart;
using Microsoft.Win32;
using Model.Client;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.ChartMenu
{
    /// <summary>
    /// Saving the active chart's template (its style, scale, indicators and tools) to a file and
    /// loading one onto the active chart. The files are kept in the templates folder.
    /// </summary>
    public sealed class ChartTemplateCommands
    {
        private const string TemplateFilter = "Chart templates (*.tpl)|*.tpl";

        private static readonly DataContractSerializer Serializer = new DataContractSerializer(typeof(ChartTemplate));

        private readonly IChartViewManager _chartViewManager;
        private readonly string _templatesPath;

        public ChartTemplateCommands(IChartViewManager chartViewManager, IInstrumentsProcessor instrumentsProcessor, string templatesPath,
            ISystemLog systemLog, IUserManager userManager, IProgramSettings programSettings)
        {
            _chartViewManager = chartViewManager;
            _templatesPath = templatesPath;
            SaveTemplateCommand = new DelegateCommand(SaveTemplate, HasActiveChart);
            LoadTemplateCommand = new DelegateCommand(LoadTemplate, HasActiveChart);
        }

        public ICommand SaveTemplateCommand { get; private set; }

        public ICommand LoadTemplateCommand { get; private set; }

        private bool HasActiveChart()
        {
            return _chartViewManager.ActiveChartViewModel != null;
        }

        private void SaveTemplate()
        {
            var dialog = new SaveFileDialog { Filter = TemplateFilter, InitialDirectory = _templatesPath };
            if (dialog.ShowDialog() != true)
                return;
            using (var stream = File.Create(dialog.FileName))
                Serializer.WriteObject(stream, _chartViewManager.ActiveChartViewModel.Template);
        }

        private void LoadTemplate()
        {
            var dialog = new OpenFileDialog { Filter = TemplateFilter, InitialDirectory = _templatesPath };
            if (dialog.ShowDialog() != true)
                return;
            using (var stream = File.OpenRead(dialog.FileName))
                _chartViewManager.ActiveChartViewModel.Template = (ChartTemplate)Serializer.ReadObject(stream);
        }
    }
}
