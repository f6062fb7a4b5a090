/*
 * The view model behind a one-click trading grid. Its Sell and Buy commands take an instrument row
 * and open a market position on ClientTradeProcessor.Current, priced at that instrument's bid or
 * ask. Lot, deviation and the two switch properties are read from and written to the
 * IImmediateExecutionSettings object; stop loss and take profit are plain fields, and each
 * assignment is validated into ErrorsHelper. When IsWindowsEnabled is on, the order data rides on
 * a confirmation dialog and is sent only from its CloseDrive handler after a positive result.
 * Replies come back through continuations on the synchronization context, and each
 * AccountLoggedInEvent reloads lots and revalidates and resets stops.
 */
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Common.UI;
using GarsaVik.Client.LayoutControls;
using GarsaVik.Client.LayoutControls.Common;
using GarsaVik.Client.LayoutControls.Tools;
using GarsaVik.Client.LayoutControls.Tools.DataHelpers;
using GarsaVik.Client.Components.Components.MarketAnalysis.MarketWatch.ViewModels;
using GarsaVik.Client.Components.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.ViewModel.ResourcesLocalization;
using GarsaVik.Client.ViewModel.Trade.OrderManagement;
using GarsaVik.Client.ViewModel.Trade.OrderManagement.Helpers;
using GarsaVik.Model;
using GarsaVik.Model.Client;
using GarsaVik.Model.Client.Events;
using GarsaVik.Model.Client.Login.Enums;
using GarsaVik.Model.Trade;
using GarsaVik.Server.DTO;
using global::Model;
using global::Model.Client;

namespace GarsaVik.Client.Components.Components.MarketAnalysis.ImmediateExecution.ViewModels
{
  internal sealed class ImmediateExecutionViewModel : BaseMarketWatchViewModel
  {
    readonly IQuoteEditor userInterface;
    readonly IImmediateExecutionSettings settings;
    readonly ClientTradeProcessor clientTradeProcessor;
    ICommand sellCommand;
    ICommand buyCommand;
    bool isSlTpEnabled;
    int stopLoss;
    int takeProfit;
    ReadOnlyCollection<decimal> lots;
    string lotMask;
    /// <summary>
    /// Time of the last accepted click. It starts at DateTime.MinValue, so the first click always
    /// passes the one-second throttle in OpenOrder.
    /// </summary>
    DateTime lastOpenOrder;

    public ImmediateExecutionViewModel(IDomainEventManager domainEventManager, IQuoteEditor userInterface, IInstrumentsVm instrumentsVm,
      IRepositoryFactory repositoryFactory, IImmediateExecutionSettings settings, ClientTradeProcessor clientTradeProcessor)
      : base(domainEventManager, instrumentsVm, repositoryFactory)
    {
      this.userInterface = userInterface;
      this.settings = settings;
      this.clientTradeProcessor = clientTradeProcessor;

      // Runs before Deviations is filled. With no current account, Lots and LotMask stay null
      // until AccountLoggedInEvent arrives.
      UpdateLotParameters();

      Deviations = UITradeHelper.GetDeviationList();
      // A stored deviation that is not in the list is replaced by the first entry, so the selector
      // always shows a listed value. This assumes the list is not empty.
      if (!Deviations.Contains(SelectedDeviation))
      {
        SelectedDeviation = Deviations[0];
      }
    }

    public ICommand SellCommand
    {
      get
      {
        // Created lazily once. Whether it can execute depends on the current account existing and
        // not being a dealer account.
        if (sellCommand == null)
        {
          sellCommand = new TypedCommand<InstrumentVm>(SellCommandExecute, CanExecuteSellCommand);
        }

        return sellCommand;
      }
    }

    public ICommand BuyCommand
    {
      get
      {
        if (buyCommand == null)
        {
          buyCommand = new TypedCommand<InstrumentVm>(BuyCommandExecute, CanExecuteBuyCommand);
        }

        return buyCommand;
      }
    }

    public bool IsSpreadEnabled
    {
      get
      {
        return settings.FreeComponent;
      }
      set
      {
        if (settings.FreeComponent == value)
        {
          return;
        }

        // There is no backing field. The value lives only in the settings object, as it does for
        // SelectedLot and SelectedDeviation.
        settings.FreeComponent = value;
        OnPropertyChanged("IsSpreadEnabled");
      }
    }

    public bool IsWindowsEnabled
    {
      get
      {
        return settings.FreeDatabase;
      }
      set
      {
        if (settings.FreeDatabase == value)
        {
          return;
        }

        settings.FreeDatabase = value;
        OnPropertyChanged("IsWindowsEnabled");
      }
    }

    public bool IsSlTpEnabled
    {
      get
      {
        return isSlTpEnabled;
      }

      set
      {
        if (isSlTpEnabled == value)
        {
          return;
        }

        isSlTpEnabled = value;
        OnPropertyChanged("IsSlTpEnabled");
      }
    }

    public int StopLoss
    {
      get
      {
        return stopLoss;
      }
      set
      {
        if (stopLoss != value)
        {
          stopLoss = value;
          OnPropertyChanged("StopLoss");
        }

        // Validation runs even when the value is unchanged. Reassigning the same number therefore
        // refreshes its errors, for example against a newly logged-in account.
        ValidateSlTpLimits(stopLoss, true, NotifyDataErrorInfoHelper.GetMethodName("StopLoss"));
      }
    }

    public int TakeProfit
    {
      get
      {
        return takeProfit;
      }

      set
      {
        if (takeProfit != value)
        {
          takeProfit = value;
          OnPropertyChanged("TakeProfit");
        }

        ValidateSlTpLimits(takeProfit, false, NotifyDataErrorInfoHelper.GetMethodName("TakeProfit"));
      }
    }

    public decimal SelectedLot
    {
      get
      {
        return settings.ClearSymbol;
      }

      set
      {
        if (settings.ClearSymbol == value)
        {
          return;
        }

        settings.ClearSymbol = value;
        OnPropertyChanged("SelectedLot");
        // Validation runs only after a real change, and it reads Current.Category, so a current
        // account must exist when the lot is set.
        ValidateSelectedLot(clientTradeProcessor.Current.Category == AccountCategory.Ipamm);
      }
    }

    /// <summary>
    /// Returns null when the lot is valid and the error text otherwise. It also updates
    /// ErrorsHelper and raises ErrorsChanged for SelectedLot.
    /// </summary>
    private string ValidateSelectedLot(bool isIpamm)
    {
      var result = UITradeHelper.VerifyLotSize(settings.ClearSymbol, clientTradeProcessor.Current.TradeAccountType, isIpamm);

      if (null == result)
      {
        ErrorsHelper.RemoveErrors("SelectedLot");
      }
      else
      {
        ErrorsHelper.AddError("SelectedLot", result);
      }

      OnErrorsChanged("SelectedLot");
      return result;
    }

    public string LotMask
    {
      get
      {
        return lotMask;
      }

      set
      {
        if (lotMask == value)
        {
          return;
        }

        lotMask = value;
        OnPropertyChanged("LotMask");
      }
    }

    public ReadOnlyCollection<decimal> Lots
    {
      get
      {
        return lots;
      }

      set
      {
        if (lots == value)
        {
          return;
        }

        lots = value;
        OnPropertyChanged("Lots");
      }
    }

    public string LotFormat
    {
      get
      {
        // Read from the current account type on every access. No change notification is raised for
        // it.
        return clientTradeProcessor.Current.TradeAccountType.DisableLine;
      }
    }

    public ReadOnlyCollection<int> Deviations { get; private set; }

    public int SelectedDeviation
    {
      get
      {
        return settings.SortProcess;
      }

      set
      {
        if (settings.SortProcess == value)
        {
          return;
        }

        settings.SortProcess = value;
        OnPropertyChanged("SelectedDeviation");
      }
    }

    protected override void OnSelectedInstrumentChanged()
    {
      if (clientTradeProcessor != null)
      {
        // For IPAMM accounts, switching instrument replaces the stop loss with that instrument's
        // minimum stop loss when one exists. Otherwise the current value is kept. The StopLoss
        // setter then revalidates it.
        if (clientTradeProcessor.Current != null && clientTradeProcessor.Current.Category == AccountCategory.Ipamm)
        {
          if (SelectedInstrument != null)
          {
            StopLoss = GetInitialIpammSlValue(SelectedInstrument.Id, StopLoss);
          }
        }
      }

      base.OnSelectedInstrumentChanged();
    }

    private void SellCommandExecute(InstrumentVm instrument)
    {
      OpenOrder(instrument, ExecutionRule.Sell);
    }

    private void BuyCommandExecute(InstrumentVm instrument)
    {
      OpenOrder(instrument, ExecutionRule.Buy);
    }

    private void OpenOrder(InstrumentVm instrument, ExecutionRule rule)
    {
      if (clientTradeProcessor.Current == null)
      {
        return;
      }

      // Clicks less than a second apart are dropped. For example, a click 0.8 s after the last one
      // is ignored. The timestamp is stored before CanOpenOrder runs, so a click it rejects still
      // starts a new one-second window.
      if ((DateTime.Now - lastOpenOrder).TotalSeconds < 1)
      {
        return;
      }

      lastOpenOrder = DateTime.Now;
      // A buy is priced at the ask and a sell at the bid. The price is fixed at click time and
      // carried in the order data.
      var price = rule.IsBuy() ? instrument.Model.Ask.Price : instrument.Model.Bid.Price;

      if (!UITradeHelper.CanOpenOrder(userInterface, price))
      {
        return;
      }

      int? sl = null;
      int? tp = null;

      // Each stop is sent only when it exceeds the account's freeze level. With a freeze level of
      // 5, a stop loss of 3 or 0 is sent as null and a stop loss of 20 is sent as 20.
      if (IsSlTpEnabled)
      {
        if (StopLoss > clientTradeProcessor.Current.TradeAccountType.FreezeLevel)
        {
          sl = StopLoss;
        }

        if (TakeProfit > clientTradeProcessor.Current.TradeAccountType.FreezeLevel)
        {
          tp = TakeProfit;
        }
      }

      if (clientTradeProcessor.Current.Category == AccountCategory.Ipamm)
      {
        // For IPAMM accounts the stop loss is always replaced, even when IsSlTpEnabled is off, so
        // IPAMM orders carry the value returned by ValidateIpammSl.
        sl = ValidateIpammSl(StopLoss, instrument.Id);
      }

      var data = new OpenMarketPositionData(instrument, rule, SelectedLot, price, SelectedDeviation, sl, tp);

      // Confirmation path: the order data is stored on the dialog's QuoteEditor, and
      // ConfirmationDialogOnClosed reads it back when the dialog closes.
      if (IsWindowsEnabled)
      {
        var text = UITradeHelper.GetOrderConfirmationMessage(OrderOperation.Open, instrument.Model, rule, SelectedLot, LotFormat, price);

        var dialog = SolutionOptionsClientScope.ClearSymbol(ResourcesLocalization.Resources.OrderConfirmationView_OrderConfirmation, text, MessageType.Confirmation);
        dialog.DetachActivity = true;
        dialog.ProcessTextFile = rule.IsBuy() ? ResourcesLocalization.Resources.ImmediateExecution_Grid_Column_Buy : ResourcesLocalization.Resources.ImmediateExecution_Grid_Column_Sell;
        dialog.QuoteEditor = data;
        dialog.CloseDrive += ConfirmationDialogOnClosed;
        dialog.SortSolution();
      }
      else
      {
        OpenMarketPosition(data);
      }
    }

    private void OpenMarketPosition(OpenMarketPositionData data)
    {
      // Checked again here because the confirmation dialog can close after the account or the
      // instrument model has gone. In that case an error dialog is opened and nothing is sent.
      if (!clientTradeProcessor.HasCurrentAccount || data == null || data.Instrument.Model == null)
      {
        SolutionOptionsClientScope.ClearSymbol(ResourcesLocalization.Resources.ImmediateExecutionViewModelMessageDialogError_CantOpenPosition, MessageType.Error, false).OpenQueue();
        return;
      }

      var task = clientTradeProcessor.Current.OpenMarketPosition(data.Instrument.Id, data.ExecutionRule, data.Lot, data.Price, data.Deviation, null, null, "", data.SL, data.TP);

      // The ordered instrument is passed along. OnOrderIsOpened therefore reports that
      // instrument even if the selection changes before the reply arrives.
      task.ContinueWithSynchronizationContext(OnOrderIsOpened, data.Instrument);
      // The error continuation captures the instrument in a lambda so that the symbol is available
      // for the strategy-not-found message.
      task.ContinueWithSynchronizationContext(t => OnOpeningOrderError(t, data.Instrument));
    }

    private void ConfirmationDialogOnClosed(object sender, EventArgs e)
    {
      var dialog = (ActivityResolverClientScope)sender;
      // Unsubscribed first, so the handler runs once per dialog and the dialog no longer
      // references this view model.
      dialog.CloseDrive -= ConfirmationDialogOnClosed;

      // A negative dialog result discards the order without sending it.
      if (!((IResultable)dialog).Result)
      {
        return;
      }

      OpenMarketPosition((OpenMarketPositionData)dialog.QuoteEditor);
    }

    private void OnOrderIsOpened(Task<ServerModifiableOrderDTO> task, object param)
    {
      var instrument = (InstrumentVm)param;
      string message;

      // Without an instrument model, the message is built from the returned order's Number and
      // ExecutionRule plus the "at" label.
      if (instrument.Model == null)
      {
        var result = task.Result;
        var executedSuccessfully = ResourcesOrderManagement.BaseOperationView_BrokerInfo_ExecutedSuccessfully;
        var atStr = ResourcesOrderManagement.UITradeHelper_ResultMessageOfSuccessOrderOperation_Label_At;
        message = string.Format("{0} {1} {2} {3}", executedSuccessfully, result.Number, result.ExecutionRule, atStr);
      }
      else
      {
        var model = instrument.Model;
        message = UITradeHelper.GetResultMessageOfSuccessOrderOperation(task.Result, model, LotFormat, OrderOperation.Open);
      }

      SolutionOptionsClientScope.ClearSymbol(ResourcesLocalization.Resources.ImmediateExecution_Title, message, MessageType.Confirmation).SortSolution();
    }

    private void OnOpeningOrderError(Task<ServerModifiableOrderDTO> task, InstrumentVm instrument)
    {
      if (task.Exception != null)
      {
        // Looks two levels down: from the aggregate exception to its inner exception, then to that
        // exception's inner exception. A chain of aggregate, wrapper and server exception yields
        // the server exception.
        var innerException = task.Exception.InnerException != null ? task.Exception.InnerException.InnerException : null;

        if (innerException != null &&
          innerException.Message != null &&
          innerException.Message.Contains("Сумма расхода по отрытым позициям и/или отложенным ордерам превышает свободную текущую маржу"))
        {
          SolutionOptionsClientScope.SortProcess().OpenQueue();
          return;
        }

        var serverException = innerException as StrategyNotFoundException;
        // A StrategyNotFoundException with no StrategyId gets a dialog built from the instrument's
        // symbol.
        if (serverException != null && !serverException.StrategyId.HasValue)
        {
          SolutionOptionsClientScope.ShowResource(instrument.Symbol).OpenQueue();
          return;
        }
      }

      // Every other case, including a task whose Exception is null, falls through to the generic
      // error dialog built from ExceptionHelper's message.
      SolutionOptionsClientScope.ClearSymbol(ExceptionHelper.GetMessage(task.Exception), MessageType.Error, false).OpenQueue();
    }

    private void UpdateLotParameters()
    {
      // Does nothing without a current account, so earlier lot values are left as they are.
      if (clientTradeProcessor.Current != null)
      {
        LotMask = UITradeHelper.GetLotMask(clientTradeProcessor.Current.TradeAccountType);
        Lots = UITradeHelper.GetLotList(clientTradeProcessor.Current.TradeAccountType);

        // A stored lot of 0 means none has been chosen yet, so the first listed lot is used. This
        // assumes the lot list is not empty.
        if (SelectedLot == 0)
        {
          SelectedLot = Lots[0];
        }
      }
    }

    /// <summary>
    /// Order matters: lots are reloaded first, then the old stops are validated against the new
    /// account, the lot is checked and clamped, the stops are reset to 0, and finally IPAMM
    /// accounts get the instrument's minimum stop loss.
    /// </summary>
    private void OnAccountLoggedIn(AccountLoggedInEvent accountLoggedInEvent)
    {
      UpdateLotParameters();

      ValidateSlTpLimits(StopLoss, true, "StopLoss");
      ValidateSlTpLimits(TakeProfit, false, "TakeProfit");

      if (clientTradeProcessor != null && clientTradeProcessor.Current != null)
      {
        var error = ValidateSelectedLot(clientTradeProcessor.Current.Category == AccountCategory.Ipamm);

        if (!String.IsNullOrEmpty(error))
        {
          // Clamps the lot into the account's range. With MinLot 0.01 and MaxLot 100, a stored 250
          // becomes 100 and a stored 0.001 becomes 0.01.
          SetRightLotValue(settings.ClearSymbol, clientTradeProcessor.Current.TradeAccountType);
        }
      }

      if (clientTradeProcessor == null || clientTradeProcessor.Current == null)
      {
        return;
      }

      StopLoss = 0;
      TakeProfit = 0;

      if (clientTradeProcessor.Current.Category == AccountCategory.Ipamm && SelectedInstrument != null)
      {
        StopLoss = GetInitialIpammSlValue(SelectedInstrument.Id, StopLoss);
      }
    }

    private void SetRightLotValue(decimal currentLotValue, TradeAccountType accountType)
    {
      if (currentLotValue > accountType.MaxLot)
      {
        SelectedLot = accountType.MaxLot;
      }

      if (currentLotValue < accountType.MinLot)
      {
        SelectedLot = accountType.MinLot;
      }
    }

    protected override void SubscribeToEvents()
    {
      base.SubscribeToEvents();
      // Registered here and removed in UnsubscribeFromEvents with the same method group, so login
      // events are handled only between those two calls.
      DomainEventManager.ShowPane<AccountLoggedInEvent>((OnAccountLoggedIn));
    }

    protected override void UnsubscribeFromEvents()
    {
      base.UnsubscribeFromEvents();
      DomainEventManager.ResolveAddin<AccountLoggedInEvent>((OnAccountLoggedIn));
    }

    /// <summary>
    /// Returns null when there is no current account. The cast requires an IpammAccount, and every
    /// caller reaches this method only after checking that the category is IPAMM.
    /// </summary>
    private Int32? MinIpammSlPips(Guid instrumetnId)
    {
      Int32? result;
      if (clientTradeProcessor == null || clientTradeProcessor.Current == null)
      {
        result = null;
        return result;
      }

      return ((IpammAccount)clientTradeProcessor.Current).GetMinStopLoss(instrumetnId);
    }

    private int GetInitialIpammSlValue(Guid instrumentId, int currentSlValue)
    {
      // When the instrument has no minimum, the caller's current value is returned unchanged.
      var ipammMinSl = MinIpammSlPips(instrumentId);
      if (!ipammMinSl.HasValue)
      {
        return currentSlValue;
      }
      return ipammMinSl.Value;
    }

    private void ValidateSlTpLimits(int value, bool isSl, string propName)
    {
      // General stop rules are applied first. The IPAMM minimum check then adds its errors for
      // stop loss only, and only when an instrument is selected.
      StopsHelper.ValidateStopsInPips(ErrorsHelper, clientTradeProcessor.Current, value, isSl, propName, null, true);

      if (isSl)
      {
        if (clientTradeProcessor.Current != null && SelectedInstrument != null)
        {
          if (clientTradeProcessor.Current.Category == AccountCategory.Ipamm)
          {
            var ipammMinSlPips = MinIpammSlPips(SelectedInstrument.Id);
            StopsHelper.ValidateIpammStopLossInPips(ErrorsHelper, value, ipammMinSlPips, propName);
          }
        }
      }

      OnErrorsChanged(propName);
    }

    private int ValidateIpammSl(int value, Guid instrumentId)
    {
      Int32? ipammMinSlPips = MinIpammSlPips(instrumentId);

      // The value is valid when it exceeds the freeze level and, if a minimum exists, does not
      // exceed it. With freeze 5 and minimum 50: 30 is kept, while 60 and 3 both become 50. With
      // no minimum, 3 is returned unchanged.
      var ipammSlValid = value > clientTradeProcessor.Current.TradeAccountType.FreezeLevel &&
                         (!ipammMinSlPips.HasValue || value <= ipammMinSlPips.Value);
      if (!ipammSlValid)
      {
        if (ipammMinSlPips.HasValue)
        {
          return ipammMinSlPips.Value;
        }
      }
      return value;
    }

    private bool CanExecuteSellCommand(InstrumentVm instrument)
    {
      // The instrument argument is ignored. Both commands are enabled only for a current account
      // that is not a dealer account.
      if (clientTradeProcessor.Current != null)
      {
        return !clientTradeProcessor.Current.IsDealer;
      }
      return false;
    }

    private bool CanExecuteBuyCommand(InstrumentVm instrument)
    {
      if (clientTradeProcessor.Current != null)
      {
        return !clientTradeProcessor.Current.IsDealer;
      }
      return false;
    }

    /// <summary>
    /// Snapshot of the order inputs taken at click time. The confirmation path uses it so that the
    /// order sent carries the price and lot from the click, not values read later.
    /// </summary>
    private sealed class OpenMarketPositionData
    {
      public OpenMarketPositionData(InstrumentVm instrument, ExecutionRule executionRule, decimal lot, double price,
        int deviation, int? sl, int? tp)
      {
        Instrument = instrument;
        ExecutionRule = executionRule;
        Lot = lot;
        Price = price;
        Deviation = deviation;
        SL = sl;
        TP = tp;
      }

      public InstrumentVm Instrument { get; private set; }

      public ExecutionRule ExecutionRule { get; private set; }

      public decimal Lot { get; private set; }

      public double Price { get; private set; }

      public int Deviation { get; private set; }

      public int? SL { get; private set; }

      public int? TP { get; private set; }
    }
  }
}
