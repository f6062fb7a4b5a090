using System;

namespace Model
{
    /// <summary>
    /// Represents financial instrument of currency type
    /// </summary>
    public sealed class Currency : AggregateRoot
    {
        /// <summary>
        /// Currency instrument identified by id, with its symbol and whether it is the account base
        /// currency.
        /// </summary>
        public Currency(Guid id, string symbol, bool isBase)
            : base(id, DialogSetFunctionType.versionList)
        {
            Symbol = symbol;
            IsBase = isBase;
        }

        public string Symbol { get; private set; }

        /// <summary>
        /// Is a symbol the BASE currency of an account, i.e. a currency for all calculations.
        /// </summary>
        public bool IsBase { get; private set; }
    }
}
