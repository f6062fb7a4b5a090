/*
 * Shows the open-order button only while the testing context reports testing, visual mode and a
 * modeling type other than None. The control subscribes to the context's PropertyChanged in its
 * constructor, and Dispose removes that subscription.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using GarsaVik.Client.ViewModel.Testing;
using GarsaVik.Model.Client.Development.Testing.MarketData.QuoteGeneration;

namespace GarsaVik.Client.UIX.States.ToolBarPanels.Views.Testing
{
    public partial class TestingTradeToolBarControl : UserControl, IDisposable
    {
        private readonly ITestingContext m_TestingContext;

        public TestingTradeToolBarControl(ITestingContext testingContext)
        {
            m_TestingContext = testingContext;
            // The context keeps a reference to this control through this handler until Dispose
            // removes it.
            m_TestingContext.PropertyChanged += OnTestingContextPropertyChanged;

            // The initial visibility is set after InitializeComponent, because _openOrderButton is
            // created from the XAML.
            InitializeComponent();

            // Starts from what the context currently says. It then updates when IsTesting
            // next changes.
            _openOrderButton.Visibility = m_TestingContext.IsTesting && m_TestingContext.IsVisual && m_TestingContext.ModelingType != ModelingType.None
                ? Visibility.Visible
                : Visibility.Collapsed;
        }

        private void OnTestingContextPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only an IsTesting notification re-evaluates the button. A change to IsVisual or
            // ModelingType alone takes effect at the next IsTesting change.
            if (e.PropertyName == "IsTesting")
            {
                if (m_TestingContext.IsTesting && m_TestingContext.IsVisual && m_TestingContext.ModelingType != ModelingType.None)
                    _openOrderButton.Visibility = Visibility.Visible;
                else
                    _openOrderButton.Visibility = Visibility.Collapsed;
            }
        }

        public void Dispose()
        {
            m_TestingContext.PropertyChanged -= OnTestingContextPropertyChanged;
        }
    }
}
