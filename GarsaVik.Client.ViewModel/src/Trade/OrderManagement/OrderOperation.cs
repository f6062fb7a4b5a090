/*
 * Order operations, each with a pending variant: open, modify, close.
 */
namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
    public enum OrderOperation
    {
        Open,

        PendingOpen,

        Modify,

        PendingModify,

        Closed,

        PendingClosed
    }
}
