/*
 * Wraps a closed position as a history row. The constructor passes the base class a proceeds
 * figure from TradeMath.EstimateProceeds(profit, comission, overNight). It copies prices, stops,
 * lots and dates onto inherited properties and formats the lot size with the supplied format. The
 * instrument view model is resolved on first access and cached.
 */
using Client.Contracts;
using System;
using GarsaVik.Client.Contracts;
using GarsaVik.Client.ViewModel.History;
using GarsaVik.Client.ViewModel.Market;
using GarsaVik.Client.LayoutControls.Models;
using GarsaVik.Model.Trade;
using Model;

namespace GarsaVik.Client.ViewModel.Trade
{
  public sealed class ClosedPositionViewModel : BaseResultHistoryWatchVm
  {
    private readonly IInstrumentsVm _instrumentsVm;

    /// <summary>
    /// Initializes a new instance of the <see cref="ClosedPositionViewModel"/> class.
    /// </summary>
    /// <param name="id">The id.</param>
    /// <param name="number">The number.</param>
    /// <param name="partiallyNumber">The partially number.</param>
    /// <param name="created">The created.</param>
    /// <param name="comment">The comment.</param>
    /// <param name="profit">The profit.</param>
    /// <param name="instrumentId">The instrument id.</param>
    /// <param name="lotFormat">The lot format.</param>
    /// <param name="dateClosed">The date closed.</param>
    /// <param name="lot">The lot.</param>
    /// <param name="strategyId">Индентификатор стратегии</param>
    /// <param name="magicNumber">Идентификатор пользователя</param>
    internal ClosedPositionViewModel(Guid id, int number, int? partiallyNumber, DateTime created,
      string comment, decimal profit, Guid instrumentId, string lotFormat, DateTime dateClosed, decimal lot,
      double closePrice, ExecutionRule executionRule, int pips, decimal overNight, double stopLoss,
      double takeProfit, double askedStopLoss, double askedTakeProfit, decimal comission, double openPrice, 
      IInstrumentsVm instrumentsVm, Guid? strategyId, int? magicNumber = null)
      : base(id, number, partiallyNumber, created, comment, TradeMath.EstimateProceeds(profit, comission, overNight), instrumentId, strategyId)
    {
      _instrumentsVm = instrumentsVm;
      Lots = lot;
      ClosePrice = closePrice;
      ExecutionRule = executionRule;
      Pips = pips;
      // Overnight is stored with its sign flipped, so 2.5 becomes -2.5, while the proceeds
      // estimate in the base call receives the unflipped value.
      OverNight = overNight * (-1);
      StopLoss = stopLoss;
      TakeProfit = takeProfit;
      AskedStopLoss = askedStopLoss;
      AskedTakeProfit = askedTakeProfit;
      // Here the raw commission amount is kept, whereas the canceled limit row shows an empty
      // commission cell.
      Comission = comission;
      OpenPrice = openPrice;
      DateClosed = dateClosed;
      MagicNumber = magicNumber;     
      // The lot format is inserted into a composite format: lotFormat "0.00" gives "{0:0.00}", so
      // a lot of 2 is shown as "2.00".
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
        // Looked up on first read and cached; a null lookup result is replaced by
        // InstrumentVm.GetEmpty().
        if (_instrumentVm == null)
        {
          _instrumentVm = _instrumentsVm.GetInstrumentVm(InstrumentId) ?? InstrumentVm.GetEmpty();
        }

        return _instrumentVm;
      }
    }      
  }
}
