/*
 * Transaction reasons numbered implicitly from NotDefined (0) to SetPendingOrderConditions (9).
 * Inserting or reordering members shifts these numbers.
 */
namespace GarsaVik.Model.Trade
{
    public enum TransactionReasons
    {
        NotDefined,
        AccountBalance,
        Rollback,
        CancelPendingOrder,
        ExecutePendingOrder,
        UpdatePositionConditions,
        UpdatePendingOrderConditions,
        SendOrder,
        ExpirePendingOrder,
        SetPendingOrderConditions
    }
}
