using System;
using GarsaVik.Client.Contracts.HistoryTrading;

namespace Client.UIX
{
    /// <summary>
    /// An order management that also opens pending orders for an instrument at a price.
    /// </summary>
    public interface IOrderPresenter
    {
        void OpenNewOrderWindow(Guid symbol, object[] parameters);

        bool CanOpenPendingOrderAt(DirectionClient direction, Guid symbol, double price);
    }
}
