namespace GarsaVik.Model.Client.Trade
{
    /// <summary>
    /// Kind of an entry of the money transfer log. The first four follow the server's balance
    /// actions by number (withdraw, deposit, internal withdraw sent, internal deposit received);
    /// the tester writes its own Deposit, IncreaseMargin and Balance entries.
    /// </summary>
    public enum MoneyTransactionType
    {
        Withdraw,
        Deposit,
        Sent,
        Received,
        IncreaseMargin,
        Balance
    }
}
