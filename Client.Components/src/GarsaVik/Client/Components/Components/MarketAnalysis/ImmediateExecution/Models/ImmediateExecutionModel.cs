using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Runtime.Serialization;
using Client.Components;
using Client.Contracts;
using Model.Client;
using GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.ViewModels;
using GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.Views;
using GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.Models;
using GarsaVik.Client.Components.ResourcesLocalization;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.Models
{
    [DataContract]
    internal sealed class ImmediateExecutionModel : BaseMarketWatchModel<ImmediateExecutionViewModel>
    {
        #region Private fields.
        [DataMember]
        private bool _isSlTpEnabled;

        [DataMember]
        private int _stopLoss;

        [DataMember]
        private int _takeProfit;
        #endregion

        public ImmediateExecutionModel()
        {

        }

        #region Override from BaseMarketWatchModel.
        protected override string Header
        {
            get
            {
                return Resources.ImmediateExecution_Title;
            }
        }

        public override string Name
        {
            get
            {
                return Resources.ImmediateExecution_Title;
            }
        }
        #endregion

        #region Import(s).

        [Import]
        private IClientSettingsProvider ClientSettingsProvider { get; set; }

        [Import]
        private IClientTradeProcessor ClientTradeProcessor { get; set; }

        [Import]
        private IUserInterface UserInterface { get; set; }

        #endregion

        protected override void CreateViewAndViewModel()
        {
            ViewModel = new ImmediateExecutionViewModel(DomainEventManager, UserInterface, InstrumentsVm, RepositoryFactory, ClientSettingsProvider.CurrentSettings.ImmediateExecutionSettings, ClientTradeProcessor);
            View = new ImmediateExecutionView(ViewModel);
            ViewModel.IsSlTpEnabled = _isSlTpEnabled;
            ViewModel.StopLoss = _stopLoss;
            ViewModel.TakeProfit = _takeProfit;
        }

        protected override void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnViewModelPropertyChanged(sender, e);
            string propertyName = TemplateLoader.FreeDatabase(e);
            if (propertyName == null)
                return;

            if (AspectCollection.FreeDatabase(propertyName, AssistantManager.FreeDatabase(162)))
            {
                _isSlTpEnabled = ViewModel.IsSlTpEnabled;
            }
            else if (AspectCollection.FreeDatabase(propertyName, AssistantManager.FreeDatabase(189)))
            {
                _stopLoss = ViewModel.StopLoss;
            }
            else if (AspectCollection.FreeDatabase(propertyName, AssistantManager.FreeDatabase(206)))
            {
                _takeProfit = ViewModel.TakeProfit;
            }
        }
    }


}
