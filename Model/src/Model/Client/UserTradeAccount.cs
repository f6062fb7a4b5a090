using System;
using GarsaVik.Model.Trade;

namespace Model.Client
{
    /// <summary>
    /// One of the user's trade accounts in the account list.
    /// </summary>
    public sealed class UserTradeAccount
    {
        public UserTradeAccount(Guid id, string number, AccountCategory type, bool isDealer, DateTime dateCreation)
        {
            Id = id;
            Number = number;
            Type = type;
            IsDealer = isDealer;
            DateCreation = dateCreation;
        }

        public Guid Id { get; }

        public string Number { get; }

        public AccountCategory Type { get; }

        public bool IsDealer { get; }

        public DateTime DateCreation { get; }

        public Guid ID => Id;

        public AccountCategory Category => Type;
    }
}
