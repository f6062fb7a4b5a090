namespace Client.DataLayer
{
    /// <summary>
    /// A statement's parameter object: Dapper binds each property to the parameter of the same name.
    /// </summary>
    internal sealed class AccountIdParameters<TAccountId>
    {
        public AccountIdParameters(TAccountId accountId)
        {
            AccountId = accountId;
        }

        public TAccountId AccountId { get; }
    }
}
