/*
 * Drives the dialog that edits or deletes an existing pending order. The constructor seeds price,
 * execution rule and deviation from the ClientPosition and keeps the original deviation for
 * comparison. OnPositionChanged sets the title, order type and enabled controls.
 * IsOrderCommandEnabled compares the edited fields with the position to decide whether the modify
 * button is live. OnModOrder either cancels the order or, when something changed, sends the
 * modification through ClientTradeProcessor.Current via the inherited Complete, and quote and
 * instrument changes re-verify the entered price.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Media;
using Client.Contracts;
using Common.UI;
using GarsaVik.Client.Contracts.HistoryTrading;
using GarsaVik.Client.ViewModel.Chart;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Model.Client;
using GarsaVik.Model.Trade;
using Model.Client;
using NLog;

namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
  public sealed class ModificationPendingOrderViewModel : ExpirableOrderViewModel
  {
    #region Constants and Fields

    private bool _isEnabledPositionPrice;

    private bool _isDeleteCommandEnabled;

    /// <summary>
    /// Deviation of the order as loaded; _deviation is the edited copy, and any difference between
    /// them counts as a change.
    /// </summary>
    private readonly int _positionDeviation;

    #endregion

    #region Methods

    public ModificationPendingOrderViewModel(ClientPosition position, IUserManager userManager, InstrumentVm instrumentVm, 
      ReadOnlyObservableCollection<InstrumentVm> instruments, IClientTradeProcessor clientTradeProcessor, 
      IChartManager chartManager, IUserInterface userInterface, Logger logger, IWindowOrderManagementSettings settings)
      : base(
        instrumentVm, userManager, instruments,
        clientTradeProcessor, chartManager, userInterface, logger, settings)
    {
      ExecutionRule = position.ExecutionRule;
      Position = position;
      // The last and current prices both start at the order's open price, so an untouched price
      // compares equal to Position.OpenPrice.
      LastCurrentPtice = position.OpenPrice;
      CurrentPrice = position.OpenPrice;
      _positionDeviation = position.GetStateOrder().Deviation;
      _deviation = _positionDeviation;
    }

    public override DirectionClient SelectedTypePeding
    {
      get
      {
        // Market orders have no pending type, so this throws for them and when no position is set.
        if (Position == null || Position.ExecutionRule.IsMarket())
          throw new NotImplementedException();

        // Stop rules map to BuyStop or SellStop by direction; all other rules map to the limit
        // types.
        if (Position.ExecutionRule.IsStop())
        {
          return Position.ExecutionRule.IsBuy() ? DirectionClient.BuyStop : DirectionClient.SellStop;
        }

        return Position.ExecutionRule.IsBuy() ? DirectionClient.BuyLimit : DirectionClient.SellLimit;
      }       
    }

    public string ButtonCloseInfo
    {
      get
      {
        // Reads as "<close caption> #<id> <rule> <lot> <symbol>"; a missing instrument gives a
        // fixed error text instead.
        return Instrument == null
          ? "Error find instrument"
          : string.Format("{0} #{1} {2} {3} {4}",
            ResourcesOrderManagement.CloseOrderViewModel_ButtonClose_Content, 
            Position.Id, 
            Position.ExecutionRule, 
            Lot, 
            Instrument.Symbol);
      }
    }

    public override bool IsEnabledSymbolAndTypeOrder
    {
      get
      {
        // Symbol and order type are fixed while an existing order is being modified.
        return false;
      }
    }

    public bool IsEnabledPositionPrice
    {
      get
      {
        return _isEnabledPositionPrice;
      }

      set
      {
        // The notification is raised even when the value is unchanged.
        _isEnabledPositionPrice = value;
        OnPropertyChanged("IsEnabledPositionPrice");
      }
    }

    public bool IsDeleteCommandEnabled
    {
      get
      {
        return _isDeleteCommandEnabled;
      }
      set
      {
        _isDeleteCommandEnabled = value;
        OnPropertyChanged("IsDeleteCommandEnabled");
      }
    }

    public override bool IsEnabledLot
    {
      get
      {
        // Lot editing follows the inherited IsNeedToDisable flag.
        return IsNeedToDisable;
      }
    }

    public override bool IsOrderCommandEnabled
    {
      get
      {
        // Counts as an expiry change only when expiry is switched on, differs from the stored
        // expiry (or none was stored), and is valid.
        var wasExpirationDateChanged = IsExpiresAtHasValue
                && (Position.ExpiresAt == null || Position.ExpiresAt != ExpiresAtDate)
                && IsValidExpiresAtDate;

        if (IsValidLotSize 
            && IsValidStops 
            && IsValidComment 
            && IsValidExpiresAtDate 
            && IsValidPendingPrice)
        {

          // A missing stop on the position counts as 0, and equality is judged within
          // Double.Epsilon. When both stops are unchanged, some other edit must exist for the
          // button to be live.
          if (Math.Abs((Position.StopLoss ?? 0.0) - StopLoss) <= Double.Epsilon &&
            Math.Abs((Position.TakeProfit ?? 0.0) - TakeProfit) <= Double.Epsilon)
          {
            // && binds tighter than ||, so a deviation change counts only while IsNeedToDisable is
            // true. For example, deviation 5 against a stored 3 with IsNeedToDisable false leaves
            // that clause false.
            return Position.Lots != _lot 
                 || Math.Abs(Position.OpenPrice - CurrentPrice) > Double.Epsilon 
                 || WasCommentChanged
                 || wasExpirationDateChanged
                 || IsCheckBoxChanged
                 || (_deviation - _positionDeviation) != 0 && IsNeedToDisable;
          }

          // A changed stop loss or take profit alone enables the button.
          return true;
        }

        return false;
      }
    }

    public SolidColorBrush ForegroundTypePeding
    {
      get
      {
        if (Position == null)
          throw new NotImplementedException();

        // BuyColor is returned whatever the order direction.
        return BuyColor;
      }
    }
    
    #region Commands

    private System.Windows.Input.ICommand _modCommand;

    public System.Windows.Input.ICommand ModificationOrderCommand
    {
      get
      {
        // Created on first access and reused; the parameter string selects delete ("Del") or
        // modify ("Mod").
        return _modCommand ?? (_modCommand = new TypedCommand<string>(OnModOrder));
      }
    }

    private void OnModOrder(object param)
    {
      if (!IsConnectionExists())
        return;

      // The overridden check disables the price and delete controls before the base decides
      // whether this click repeats an earlier one.
      if (IsOrderButtonDoubleClicked())
        return; 

      if (param.Equals("Del"))
      {
        try
        {
          // The cancel call is wrapped in a delegate so that Complete decides when it runs; the
          // two trailing arguments are passed as null.
          Func<System.Threading.Tasks.Task<ClientPosition>> func = () =>
                                                                    {
                                                                      return ClientTradeProcessor.Current.CancelPendingPosition(Position.Id,
                                                                          null, null);
                                                                    };
          Complete(func, OrderOperation.PendingClosed);
        }
        catch (NullReferenceException exception)
        {
          // A NullReferenceException is treated as the order already being gone: it is logged and
          // the dialog is marked complete.
          Logger.ErrorException(
            string.Format("Deleted pending position #{0} cann't deleted because already deleted.", Position.Number), 
            exception);
          IsCompleted = true;
        }
      }
      else if (param.Equals("Mod"))
      {
        // SpecifyKind only labels the chosen expiry as UTC; the clock value itself is not shifted.
        DateTime? expiresAt = null;
        if (IsExpiresAtHasValue)
          expiresAt = DateTime.SpecifyKind(ExpiresAtDate, DateTimeKind.Utc);
          
        double? sl = StopLoss;
        // A zero stop loss or take profit is sent as null rather than 0.
        if (sl == 0 && sl != null)
          sl = null;

        double? tp = TakeProfit;
        if (tp == 0 && tp != null)
          tp = null;

        // Nothing is sent when stops, price, comment, expiry, lot and deviation all equal the
        // position's values. Unlike IsOrderCommandEnabled, this test ignores IsCheckBoxChanged and
        // compares deviation without IsNeedToDisable.
        if (Math.Abs((Position.StopLoss ?? 0.0) - StopLoss) <= Double.Epsilon && 
          Math.Abs((Position.TakeProfit ?? 0.0) - TakeProfit) <= Double.Epsilon &&
          Math.Abs(Position.OpenPrice - CurrentPrice) <= Double.Epsilon &&
          Position.Comment == Comment &&
          (Position.ExpiresAt == null && expiresAt == null || Position.ExpiresAt != null && Position.ExpiresAt == expiresAt) &&
          Position.Lots == _lot && (_deviation - _positionDeviation) == 0)
          return;

        
        Func<System.Threading.Tasks.Task<ClientPosition>> func = () =>
                                                                  {
                                                                    return ClientTradeProcessor.Current
                                                                            .ModifyPendingPosition(
                                                                              Position.Id, _lot, CurrentPrice, 
                                                                              _deviation, expiresAt, sl, tp, Comment, 
                                                                              null, null);
                                                                  };

        // The placeholders are reordered, so the log reads order number, then price, stop loss,
        // take profit and comment.
        Logger.Info(
          string.Format("{0}, {4}, {1}, {2}, {3}",
            ResourcesOrderManagement.ModificationPendingOrderViewModel_LoggerMessagePendingOrderModify + Position.Number,
            Resources.PositionWatchView_GridCilumnStopLossCaption_Header + StopLoss,
            Resources.PositionWatchView_ColumnTakeProfit_Header + TakeProfit,
            Resources.PositionWatchView_GridColumnComment_Header + Comment,
            ResourcesOrderManagement.OpenOrderViewModel_AtPrice + CurrentPrice));
        try
        { 
          Complete(func, OrderOperation.PendingModify);
        }
        catch (NullReferenceException exception)
        {
          Logger.ErrorException(string.Format("Modified pending position #{0} cann't modify because already deleted.", 
            Position.Number), exception);
          IsCompleted = true;
        }
      }
    }
    #endregion

    private void VerifyAll()
    {
      // Rechecks the entered price through VerifyPendingPrice.
      VerifyPendingPrice(CurrentPrice);
    }

    protected override void OnPositionChanged()
    {
      Title = string.Format("{0} № {1}", ResourcesOrderManagement.ModificationPendingOrderView_ButtonModPendingOrder_Content, Position.Number);
      OrderTypeViewModel = new OrderTypeViewModel(ExecutionRule, ResourcesOrderManagement.BaseOperationOrderViewModel_OrderTypeEnum_Pending);
      IsEnabledPositionPrice = true;
      IsDeleteCommandEnabled = true;
      // All fields are marked valid before the expiry is restored and the base handler runs.
      SetAllValid();
      // A stored expiry switches the expiry option on and loads its date; without one, the option
      // keeps its current state.
      if (Position.ExpiresAt != null)
      {
        IsExpiresAtHasValue = true;
        ExpiresAtDate       = Position.ExpiresAt.Value;
      }

      base.OnPositionChanged();
    }

    protected override void AskChanged()
    {
      base.AskChanged();
      // Buy orders are rechecked when the ask moves, and sell orders when the bid moves.
      if (ExecutionRule.IsBuy())
      {
        VerifyAll();
      }     
    }

    protected override void BidChanged()
    {
      base.BidChanged();
      if (ExecutionRule.IsSell())
      {
        VerifyAll();
      }     
    }

    protected override void OnChangedInstrument()
    {
      base.OnChangedInstrument();
      // An instrument change rechecks the price whatever the direction.
      VerifyAll();  
    }

    protected override bool IsOrderButtonDoubleClicked(bool needToEnabled = false)
    {
      // needToEnabled defaults to false, so a plain check disables the price field and delete
      // button; a caller passing true re-enables them.
      IsEnabledPositionPrice = needToEnabled;
      IsDeleteCommandEnabled = needToEnabled;

      var result = base.IsOrderButtonDoubleClicked(needToEnabled);
      
      // The date picker's enabled state is refreshed after the base check.
      OnPropertyChanged("IsProDatePickerEnabled");

      return result;
    }
    #endregion
  }
}
