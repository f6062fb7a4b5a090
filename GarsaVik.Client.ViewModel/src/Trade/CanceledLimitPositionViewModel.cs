/*
 * Wraps a canceled limit position as a history row. The constructor copies the trade fields onto
 * inherited properties and passes the base an amount computed by TradeMath.EstimateProceeds from
 * profit, commission and overnight. The instrument view model is looked up by InstrumentId on
 * first read and then cached.
 */
using System;
using Client.Contracts;
using GarsaVik.Client.LayoutControls.Models;
using GarsaVik.Client.ViewModel.History;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Model.Trade;
using Model;

namespace GarsaVik.Client.ViewModel.Trade
{
  public sealed class CanceledLimitPositionViewModel : BaseResultHistoryWatchVm
  {
    private readonly IInstrumentsVm _instrumentsVm;
    
    internal CanceledLimitPositionViewModel(Guid id, int number, int? partiallyNumber, DateTime created,
      string comment, decimal profit, Guid instrumentId, string lotFormat, DateTime dateClosed, decimal lot,
      double closePrice, ExecutionRule executionRule, int pips, decimal overNight, double stopLoss,
      double takeProfit, double askedStopLoss, double askedTakeProfit, decimal comission, double openPrice,
      IInstrumentsVm instrumentsVm, Guid? strategyId, int? magicNumber = null)
      : base(id, number, partiallyNumber, created, comment, TradeMath.EstimateProceeds(profit, comission, overNight),
             instrumentId, strategyId)
    {
      _instrumentsVm = instrumentsVm;
      Lots = lot;
      ClosePrice = closePrice;
      ExecutionRule = executionRule;
      Pips = pips;
      OverNight = overNight;
      StopLoss = stopLoss;
      TakeProfit = takeProfit;
      AskedStopLoss = askedStopLoss;
      AskedTakeProfit = askedTakeProfit;
      // The commission column is shown as an empty cell spanning four columns; the comission
      // argument only feeds the proceeds estimate.
      Comission = new MergeableString("") { ColumnSpan = 4 };
      OpenPrice = openPrice;
      DateClosed = dateClosed;
      MagicNumber = magicNumber;
      // The lot format is spliced into a composite format string: with lotFormat "0.00" the
      // pattern becomes "{0:0.00}", so a lot of 1.5 shows as "1.50".
      LotsFormatted = new MergeableString(string.Format("{0:" + lotFormat + "}", Lots), Lots);
     }
    
    public override string ExecutionRuleInfo
    {
      get
      {
        return ExecutionRule.ToString();
      }
    }
    
    private InstrumentVm _instrumentVm;
    public override InstrumentVm InstrumentVm
    {
      get
      {
        // Resolved on first read and cached; a null lookup result is replaced by
        // InstrumentVm.GetEmpty().
        return _instrumentVm ?? (_instrumentVm = _instrumentsVm.GetInstrumentVm(InstrumentId) ?? InstrumentVm.GetEmpty());
      }
    }
      
    public MergeableString Comission { get; private set; }
  }
}
