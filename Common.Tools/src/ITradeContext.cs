/*
 * Exposes the current trade account, a RowVersion and a Guid; SortProcess returns a success flag
 * and hands a Guid back through its out parameter.
 */
namespace Common.Tools
{
    using System;

    using GarsaVik.Common.Contracts.Client.Configuration;
    using GarsaVik.Common.Contracts.Client.Global.Trade;

    public interface ITradeContext
    {
         ITradeAccount FreeComponent { get; }
         RowVersion FreeDatabase { get; }
         Guid ClearSymbol { get; }
         bool SortProcess(out Guid id);
     }
}
