/*
 * Read view of an order: identity, number, instrument, execution rule, volume in lots, prices,
 * stop levels, profit, pips, dates, comment and optional strategy. Margin is the only member with
 * a setter; every other member is read-only through this interface.
 */
using System;

using GarsaVik.Model.DataAccess;
using GarsaVik.Model.Metadata;
using GarsaVik.Model.Trade;

namespace Model
{
    public interface IOrder
    {
        Guid ID { get; }

        int Number { get; }

        Guid InstrumentId { get; }

        string PartiallyNumber { get; }

        ExecutionRule ExecutionRule { get; }

        DateTime DateCreated { get; }

        decimal Lots { get; }

        decimal Profit { get; }

        string Comment { get; }

        double OpenPrice { get; }

        DateTime DateClosed { get; }

        decimal Margin { get; set; }

        double StopLoss { get; }

        double TakeProfit { get; }

        int Pips { get; }

        Guid? StrategyId { get; }
    }
}
