/*
 * Keeps a market watch grid's vertical scroll position in the view model, so it survives grid
 * rebuilds such as sorting or filtering. After initialization it hooks the grid's Loaded and
 * PropertyChanged events. On load it finds the ScrollBox named PART_ScrollViewer, listens to its
 * scroll changes and restores the stored offset; a filter change restores it again. Each scroll
 * change is written back to the view model, except a jump to zero right after a restore request,
 * which is answered by scrolling back once.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.ViewModels;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Tools;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.Views
{
  internal abstract class BaseMarketWatchView : UserControl
  {
    readonly BaseMarketWatchViewModel instrumentsVm;
    ScrollBox gridScroll;

    bool needVerticalOffsetSync = false;

    protected BaseMarketWatchView(BaseMarketWatchViewModel instrumentsVm)
    {
      this.instrumentsVm = instrumentsVm;
      DataContext = instrumentsVm;
      // SymbolsGrid comes from the derived class and is touched only after Initialized, when the
      // derived view's content exists.
      Initialized += OnInitialized;
    }

    protected abstract GridControl SymbolsGrid { get; }

    private void OnInitialized(object sender, EventArgs eventArgs)
    {
      SymbolsGrid.Loaded += GridSymbolsOnLoaded;
      SymbolsGrid.PropertyChanged += GridSymbolsOnPropertyChanged;
    }

    private void GridSymbolsOnPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName == "View.FilterString")
      {
        SyncVerticalOffset();
      }
    }

    private void GridSymbolsOnLoaded(object sender, RoutedEventArgs e)
    {
      // First throws when the grid template has no ScrollBox with that name.
      gridScroll = ExVisualTreeHelper.FindVisualChildren<ScrollBox>(SymbolsGrid).
        First(IsGridScrollBox);

      gridScroll.ScrollChanged += ScrollOnScrollChanged;

      SyncVerticalOffset();
    }

    /// <summary>
    /// Синхронизация скрола, так как после перестроения грида, например при сотрировке, скрол вертикальный сбрасывается
    /// </summary>
    private void SyncVerticalOffset()
    {
      if (gridScroll != null)
      {
        needVerticalOffsetSync = true;
        gridScroll.ScrollToVerticalOffset(instrumentsVm.ScrollVerticalOffset);
      }
    }

    private void ScrollOnScrollChanged(object sender, ScrollChangedEventArgs e)
    {
      // Changes on an empty grid are not recorded, so the stored offset survives a filter that
      // briefly empties the grid.
      if (SymbolsGrid.ItemsSource == null || !((IEnumerable)SymbolsGrid.ItemsSource).Cast<object>().Any())
      {
        // грид пустой
        return;
      }

      // The flag is consumed on the first reset to zero after a restore request. Later scrolls to
      // the top are stored normally.
      if (e.VerticalOffset.Equals(0d) && needVerticalOffsetSync)
      {
        needVerticalOffsetSync = false;
        gridScroll.ScrollToVerticalOffset(instrumentsVm.ScrollVerticalOffset);
        return;
      }
      instrumentsVm.ScrollVerticalOffset = e.VerticalOffset;
    }

    private static bool IsGridScrollBox(ScrollBox scrollBox)
    {
      return scrollBox.Name == "PART_ScrollViewer";
    }
  }
}
