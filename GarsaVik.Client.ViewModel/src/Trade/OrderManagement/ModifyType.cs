/*
 * The two kinds of change to an order: close or modify.
 */
namespace GarsaVik.Client.ViewModel.Trade.OrderManagement
{
    public enum ModifyType
    {
        Close,

        Modify
    }
}
