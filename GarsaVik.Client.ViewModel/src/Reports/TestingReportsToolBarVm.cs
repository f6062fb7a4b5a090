/*
 * Extends the reports toolbar for results held by an ITestingContext. The toolbar is enabled only
 * while that context has results, and selecting a result copies its From and To into the filter
 * range. Both subscriptions are made in the constructor and removed in OnDispose before the base
 * class removes its own.
 */
using System.ComponentModel.Composition;
using Client.ProgramSettings;
using GarsaVik.Client.ViewModel.Testing;
using Model;
using Model.Client;

namespace GarsaVik.Client.ViewModel.Reports
{
    using System.Collections.Specialized;
    using System.ComponentModel;

    [Export(typeof(ITestingReportsToolBarVm))]
    public class TestingReportsToolBarVm : ReportsToolBarVm, ITestingReportsToolBarVm
    {
        public TestingReportsToolBarVm(IDomainEventManager domainEventManager, IProgramSettings programSettings, IServerTime serverTime, IClientHistoryPositionProcessor clientHistoryPositionProcessor, IClientTradeProcessor clientTradeProcessor, ITestingContext testingContext)
            : base(domainEventManager, programSettings, serverTime, clientHistoryPositionProcessor, clientTradeProcessor)
        {
            TestingContext = testingContext;
            TestingContext.TestingResaults.CollectionChanged += OnTestingResaultsCollectionChanged;
            TestingContext.PropertyChanged += TestingContextOnPropertyChanged;
        }

        public ITestingContext TestingContext { get; private set; }

        public bool IsToolBarEnabled
        {
            get
            {
                // Computed on each read; the change notification raised below makes bindings read
                // it again.
                return TestingContext.TestingResaults.Count > 0;
            }
        }

        private void OnTestingResaultsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Only Add and Remove raise the notification; Reset, Replace and Move leave bindings
            // with the last value they read.
            if (e.Action == NotifyCollectionChangedAction.Add || e.Action == NotifyCollectionChangedAction.Remove)
                OnPropertyChanged("IsToolBarEnabled");
        }

        private void TestingContextOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedTestingResault")
            {
                // The filter range follows the bounds of the newly selected testing result.
                From = TestingContext.SelectedTestingResault.From;
                To = TestingContext.SelectedTestingResault.To;
            }
        }

        protected override void OnDispose()
        {
            TestingContext.PropertyChanged -= TestingContextOnPropertyChanged;
            TestingContext.TestingResaults.CollectionChanged -= OnTestingResaultsCollectionChanged;
            base.OnDispose();
        }
    }
}
