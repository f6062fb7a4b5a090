/*
 * Code-behind for the market watch panel, which holds a symbols grid and a signals grid. A left
 * double-click on a symbol row passes the row's favourite-instrument Id to the OpenOrder command.
 * The same on a signal row asks the view model to open the signal editor. Mouse down, move and up
 * events all go to one DragablePreviewHelper, which starts an instrument drag with a DragDTO
 * payload. GiveFeedback replaces the default cursors with an arrow unless the effect is Move. The
 * signal selection is cleared at construction and whenever keyboard focus moves to nothing.
 */
using System.Windows;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.Views;
using GarsaVik.Client.Components.ViewModels;
using GarsaVik.Client.LayoutControls.Tools.Drag;
using GarsaVik.Client.ViewModel;
using Model;

namespace GarsaVik.Client.Components.Views
{
    internal sealed partial class MarketWatchView : BaseMarketWatchView
    {
        private readonly MarketWatchViewModel _viewModel;
        /// <summary>
        /// One helper is shared by the down, move and up handlers, so it carries the drag state
        /// between them.
        /// </summary>
        private readonly DragablePreviewHelper _dragablePreviewHelper = new DragablePreviewHelper();

        public MarketWatchView(MarketWatchViewModel viewModel) : base(viewModel)
        {
            _viewModel = viewModel;
            InitializeComponent();
            // The panel opens with no signal selected.
            SignalsGrid.SelectedItem = null;
        }

        private void MarketWatchRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            // A negative row handle is not a data row. CanExecute is checked before the row is
            // read.
            if (e.HitInfo.RowHandle >= 0 && e.ChangedButton == MouseButton.Left && ClientService.OpenOrder.CanExecute(null, this))
            {
                // The row must be a UserFavoriteInstrumentType, or the cast on the next line
                // throws.
                var selectedItem = ((TableView) sender).Grid.GetRow(e.HitInfo.RowHandle);
                ClientService.OpenOrder.Execute(((UserFavoriteInstrumentType) selectedItem).Id, this);
            }
        }

        private void SignalsOnRowDoubleClick(object sender, RowDoubleClickEventArgs e)
        {
            if (e.HitInfo.RowHandle >= 0 && e.ChangedButton == MouseButton.Left)
            {
                _viewModel.OpenSignalEditor(SignalsGrid.GetRow(e.HitInfo.RowHandle));
            }
        }


        private void OnPreviewLostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // A null NewFocus means focus left to no element, and only then is the signal
            // selection dropped.
            if (e.NewFocus == null)
            {
                SignalsGrid.SelectedItem = null;
            }
        }


        protected override GridControl SymbolsGrid
        {
            get { return GridSymbols; }
        }

        private void MarketWatchOnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _dragablePreviewHelper.OnMouseButtonDown(sender, e);
        }

        private void MarketWatchOnPreviewMouseMove(object sender, MouseEventArgs e)
        {
            // The sender must be a GridControl, or this cast throws.
            var grid = (GridControl)sender;
            // A drag payload is built only when the current item is a favourite view model. Its
            // model must also be a DomainEntity, or the cast throws.
            var fav = grid.CurrentItem as ViewModelBase<Instrument>;
            if (fav != null)
            {
                var model = fav.Model;
                // The chart, the tab panel and the profile take an instrument drag by this type.
                var data = new DragDTO(((DomainEntity)model).Id,
                                       typeof(global::Model.Client.ClientInstrument),
                                       model.Name);
                _dragablePreviewHelper.OnMouseMove(sender, e, data);
            }
        }

        private void MarketWatchOnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _dragablePreviewHelper.OnMouseButtonUp(sender, e);
        }

        private void MarketWatchOnGiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            // With default cursors off, a Move drag keeps whatever cursor is current, and every
            // other effect shows an arrow.
            e.UseDefaultCursors = false;
            e.Handled = true;
            if (e.Effects == DragDropEffects.Move)
                return;

            Mouse.SetCursor(Cursors.Arrow);
        }
    }
}
